// The caller's storage for the example and the tests: an in-memory IStorageItemInstance that
// keeps each item's bytes by key. It is not part of the library, whose caller hands in its own.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.Logging;
using Sellerix.Storage.Interfaces;
using Sellerix.Storage.Interfaces.Items;
using Sellerix.Storage.Interfaces.Items.Grids;
using Sellerix.Storage.Items;

namespace Sellerix.Example {
    public class MemoryStorageInstance : IStorageItemInstance {

        private readonly Dictionary<IStorageKey, byte[]> _items;

        private readonly ILogger _log;

        /// <summary>
        /// An instance made with sharedWith reads and writes that instance's items in its own
        /// language.
        /// </summary>
        public MemoryStorageInstance(string language, ILogger log, MemoryStorageInstance sharedWith = null) {
            Language = language;
            _log = log;
            _items = sharedWith?._items ?? new Dictionary<IStorageKey, byte[]>();
        }

        public string Language { get; }

        public void Save(BaseStorageItem item) => _items[item.SK] = item.GetBytes();

        public T Get<T>(IStorageKey key, int version, int? storageItemVersion = null) where T : class, IBaseStorageItem =>
            (T)Load(key, typeof(T), storageItemVersion ?? version);

        public IEnumerable<T> Get<T>(HashSet<IStorageKey> keys, int version) where T : class, IBaseStorageItem =>
            GetAll(keys, typeof(T), version).Values.Cast<T>();

        public IBaseStorageItem GetDefault(IStorageKey key, Type type, int version) {
            var item = (BaseStorageItem)Activator.CreateInstance(type);
            item.Init(key, version, this, _log);
            return item;
        }

        public Dictionary<IStorageKey, IBaseStorageItem> GetAll(HashSet<IStorageKey> keys, Type type, int version) =>
            keys.Where(_items.ContainsKey).ToDictionary(key => key, key => Load(key, type, version));

        public Dictionary<TKey, TRow> GetAllInner<TKey, TRow>(HashSet<IStorageKey> keys, int version)
            where TKey : struct where TRow : class, IGridRowStorageItem =>
            GetAll(keys, typeof(TRow), version).ToDictionary(x => ((IStorageKey<TKey>)x.Key).InnerKey, x => (TRow)x.Value);

        private IBaseStorageItem Load(IStorageKey key, Type type, int version) {
            if (!_items.TryGetValue(key, out var bytes))
                return null;

            var item = (BaseStorageItem)Activator.CreateInstance(type);
            item.Init(key, bytes, version, this, _log);
            return item;
        }
    }
}
