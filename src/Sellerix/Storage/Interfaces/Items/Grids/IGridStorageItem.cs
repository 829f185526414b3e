/*
 * Grid item interfaces without members; the generic one constrains a struct key and a row type.
 */
namespace Sellerix.Storage.Interfaces.Items.Grids {
    public interface IGridStorageItem : IBaseStorageItem {
    }

    public interface IGridStorageItem<TKey, TRow> : IGridStorageItem where TKey : struct where TRow : class, IGridRowStorageItem {
    }
}
