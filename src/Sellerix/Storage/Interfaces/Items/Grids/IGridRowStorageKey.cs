/*
 * An IStorageKey sub-interface that declares no members of its own.
 */
namespace Sellerix.Storage.Interfaces.Items.Grids {
    public interface IGridRowStorageKey : IStorageKey {
    }
}
