using System;
using System.Collections.Generic;
using Sellerix.Storage.Interfaces.Items;
using Sellerix.Storage.Interfaces.Items.Grids;

namespace Sellerix.Storage.Interfaces {
    /// <summary>
    /// The caller's storage, handed in through the public Init overloads. Get gives null for a key
    /// with nothing stored; GetAll is keyed by the given key objects.
    /// </summary>
    public interface IStorageItemInstance {

        string Language { get; }

        T Get<T>(IStorageKey key, int version, int? storageItemVersion = null) where T : class, IBaseStorageItem;

        IEnumerable<T> Get<T>(HashSet<IStorageKey> keys, int version) where T : class, IBaseStorageItem;

        IBaseStorageItem GetDefault(IStorageKey key, Type type, int version);

        Dictionary<IStorageKey, IBaseStorageItem> GetAll(HashSet<IStorageKey> keys, Type type, int version);

        Dictionary<TKey, TRow> GetAllInner<TKey, TRow>(HashSet<IStorageKey> keys, int version)
            where TKey : struct where TRow : class, IGridRowStorageItem;
    }
}
