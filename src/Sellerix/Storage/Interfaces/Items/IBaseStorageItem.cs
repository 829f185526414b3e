/*
 * What every storage item exposes: its storage key and a PreLoad method.
 */
namespace Sellerix.Storage.Interfaces.Items {
    public interface IBaseStorageItem {
        IStorageKey SK { get; }

        void PreLoad();
    }
}
