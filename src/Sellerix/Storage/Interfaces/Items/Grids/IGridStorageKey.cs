/*
 * An IStorageKey sub-interface that adds no members of its own.
 */
namespace Sellerix.Storage.Interfaces.Items.Grids {
    public interface IGridStorageKey : IStorageKey {
    }
}
