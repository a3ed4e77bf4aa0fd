namespace CalroVex.InstrumentMercurySdt
{
    /// <summary>
    /// Whether the SDT runs one sample against a reference, or two samples side by side.
    /// </summary>
    public enum SampleModeEnum
    {
        /// <summary>
        /// First member, so SingleSample is the value of any Mode property never assigned.
        /// </summary>
        SingleSample,
        DualSample
    }
}
