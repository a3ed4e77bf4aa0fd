/*
 * Bit flags for whether a mark covers a symbol itself, its members, or both.
 */
using System;

namespace CalroVex.InstrumentMercurySdt.Properties
{
    [Flags]
    public enum ImplicitUseTargetFlags
    {
        Default = Itself,
        Itself = 1,
        Members = 2,
        /// <summary>
        /// WithMembers is 1 | 2 = 3.
        /// </summary>
        WithMembers = Itself | Members
    }
}
