namespace Sellerix.Types.Interfaces {
    /// <summary>
    /// Marker for the key structs of DtoDynamicGSI.
    /// </summary>
    public interface IBaseDTO {
    }
}
