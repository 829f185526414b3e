/*
 * The row type constraint of GetAllInner and IGridStorageItem; it adds no members.
 */
namespace Sellerix.Storage.Interfaces.Items.Grids {
    public interface IGridRowStorageItem : IBaseStorageItem {
    }
}
