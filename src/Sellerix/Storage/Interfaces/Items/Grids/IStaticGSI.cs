/*
 * An IGridStorageItem sub-interface with no added members.
 */
namespace Sellerix.Storage.Interfaces.Items.Grids {
    public interface IStaticGSI : IGridStorageItem {
    }
}
