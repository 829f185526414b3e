using Sellerix.Types.Interfaces;

namespace Sellerix.Tests {
    /// <summary>
    /// The caller's key struct for a DtoDynamicGSI.
    /// </summary>
    public struct Slot : IBaseDTO {

        public byte Shelf { get; set; }

        public short Place { get; set; }
    }
}
