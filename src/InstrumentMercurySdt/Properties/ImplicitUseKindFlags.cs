/*
 * Bit flags describing how a symbol is implicitly used; values combine with bitwise OR.
 */
using System;

namespace CalroVex.InstrumentMercurySdt.Properties
{
    /// <summary>
    ///   Used for marking symbol usage restriction
    /// </summary>
    [Flags]
    public enum ImplicitUseKindFlags
    {
        /// <summary>
        /// Default combines Access, Assign and InstantiatedWithFixedConstructorSignature, so 1 | 2
        /// | 4 = 7.
        /// </summary>
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature,
        Access = 1,
        Assign = 2,
        InstantiatedWithFixedConstructorSignature = 4,
        InstantiatedNoFixedConstructorSignature = 8,
    }
}
