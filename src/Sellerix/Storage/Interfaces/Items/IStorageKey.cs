/*
 * A key marker without members, plus a generic key whose InnerKey GetAllInner reads.
 */
namespace Sellerix.Storage.Interfaces.Items {
    public interface IStorageKey {
    }

    public interface IStorageKey<T> : IStorageKey {
        T InnerKey { get; }
    }
}
