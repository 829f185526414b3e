/*
 * Grid storage items hold a set of typed inner keys and load one row item for each key from the
 * shared storage instance. The non-generic class states the grid API in terms of IStorageKey, long
 * and string keys. The generic class maps these to TKey, derives its keys from the subclass's
 * InnerKeys and builds and caches a GridRowStorageKey for each key. On the first use of Values or
 * BaseValues it loads all rows in one bulk call. Each lazy cache has its own lock object, and
 * later reads go straight to the filled field.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Sellerix.Storage.Items.Attributes;
using Sellerix.Storage.Interfaces.Items.Grids;
using Sellerix.Extensions;
using System.Linq;
using Microsoft.Extensions.Logging;
using Sellerix.Storage.Interfaces.Items;
using Sellerix.Types;

namespace Sellerix.Storage.Items.Grids
{
    public abstract class GridStorageItem : BaseStorageItem, IGridStorageItem
    {
        private IGridStorageKey _gridSK;

        public abstract byte GridKey { get; }
        /// <summary>
        /// The grid's own key is built once from GridKey and InnerGridPrimaryKeyLength; later
        /// changes to either are not reflected.
        /// </summary>
        public IGridStorageKey GridSK => _gridSK ??= new GridStorageKey(GridKey, InnerGridPrimaryKeyLength);
        public abstract int Count { get; }
        public abstract Type ValueType { get; }
        public abstract IStorageKey GetInnerStorageKey(string key);
        public abstract IStorageKey GetInnerStorageKey(long key);
        public virtual IGridRowStorageItem Get(long key) => Get(GetInnerStorageKey(key));
        public abstract byte InnerGridPrimaryKeyLength { get; }
        public abstract HashSet<IStorageKey> BaseInnerKeys { get; }
        public abstract IDictionary<IStorageKey, IGridRowStorageItem> BaseValues { get; }

        public abstract IDictionary<string, Dictionary<IStorageKey, IGridRowStorageItem>> GetExportGroupData();
        protected abstract IGridRowStorageItem Get(IStorageKey key);
        public abstract void PreLoadWithLocalized(params string[] languages);
    }

    public abstract class GridStorageItem<TKey, TRow> : GridStorageItem, IGridStorageItem<TKey, TRow> where TKey : struct where TRow : class, IGridRowStorageItem
    {
        /// <summary>
        /// This field is protected so subclasses can fill the key set directly; GetKeys treats any
        /// non-null value as final.
        /// </summary>
        protected HashSet<TKey> _keys;
        private HashSet<IStorageKey> _baseInnerKeys;
        private HashSet<IStorageKey<TKey>> _innerSKeys;
        private IDictionary<TKey, TRow> _values;
        private IDictionary<IStorageKey, IGridRowStorageItem> _baseValues;
        private Type _valueType;
        /// <summary>
        /// Maps each inner key to its row key, so repeated lookups reuse one key object.
        /// </summary>
        private IDictionary<TKey, GridRowStorageKey<TKey>> _innerStorageKeyCache;

        protected abstract byte[] Parse(TKey innerKey);
        protected abstract TKey Parse(string innerKey);
        public abstract TKey Parse(long innerKey);
        protected abstract IEnumerable<TKey> InnerKeys { get; }

        /// <summary>
        /// Counting forces the key set to be built.
        /// </summary>
        public override int Count => Keys.Count;
        /// <summary>
        /// By default a key has one inner component; tuple grids override this.
        /// </summary>
        public override byte InnerGridPrimaryKeyLength => 1;
        public virtual HashSet<TKey> Keys => _keys ?? GetKeys();

        public override HashSet<IStorageKey> BaseInnerKeys
        {
            get
            {
                if (_baseInnerKeys != null) return _baseInnerKeys;
                InitInnerKeys();
                return _baseInnerKeys;
            }
        }

        public HashSet<IStorageKey<TKey>> InnerSKeys
        {
            get
            {
                if (_innerSKeys != null) return _innerSKeys;
                InitInnerKeys();
                return _innerSKeys;
            }
        }

        /// <summary>
        /// Reads InnerKeys under a lock. A HashSet result is kept as is and shared with whatever
        /// produced it, any other sequence is copied, and null gives an empty set.
        /// </summary>
        private HashSet<TKey> GetKeys()
        {
            lock (_lockObjForKeys)
            {
                if (_keys != null) return _keys;
                if (InnerKeys is HashSet<TKey> set) _keys = set;
                else if (InnerKeys != null) _keys = new(InnerKeys);
                else _keys = new();
            }

            return _keys;
        }

        [MemberNotNull(nameof(_innerSKeys), nameof(_baseInnerKeys))]
        private void InitInnerKeys()
        {
            // Double-checked so that concurrent callers build the sets only once. _baseInnerKeys
            // is assigned after _innerSKeys, which is why the checks read it.
            if (_baseInnerKeys == null)
                lock (_lockObjForInnerKeys)
                    if (_baseInnerKeys == null)
                        if (InnerSKeysEnumerable() is {} enumerable)
                        {
                            _innerSKeys = new(enumerable);
                            _baseInnerKeys = new(_innerSKeys);
                        }
                        else
                        {
                            _innerSKeys = new();
                            _baseInnerKeys = new();
                        }
        }

        /// <summary>
        /// Lazily maps Keys to row keys, so the sets built from it hold one entry for each distinct
        /// key.
        /// </summary>
        private IEnumerable<IStorageKey<TKey>> InnerSKeysEnumerable()
        {
            foreach (var innerKey in Keys)
                yield return GetInnerStorageKey(innerKey);
        }

        public IDictionary<TKey, TRow> Values
        {
            get
            {
                if (_values != null) return _values;
                InitValues();
                return _values;
            }
        }

        public override IDictionary<IStorageKey, IGridRowStorageItem> BaseValues
        {
            get
            {
                if (_baseValues != null) return _baseValues;
                InitValues();
                return _baseValues;
            }
        }

        /// <summary>
        /// Uses the same double-checked pattern as InitInnerKeys and tests _baseValues, which is
        /// assigned after _values.
        /// </summary>
        [MemberNotNull(nameof(_values), nameof(_baseValues))]
        private void InitValues()
        {
            if (_baseValues == null)
                lock (_lockObjForValues)
                    if (_baseValues == null)
                    {
                        // Fetches every row in one storage call, using the row keys from
                        // BaseInnerKeys.
                        var rows = GetAllRows(BaseInnerKeys);

                        if (rows.Any())
                        {
                            // The cast to StorageKey<TKey> recovers the typed inner key from each
                            // row key; both dictionaries hold the same row objects.
                            _values = rows.ToDictionary(x => ((StorageKey<TKey>)x.Key).InnerKey, x => (TRow)x.Value);
                            _baseValues = rows.ToDictionary(x => x.Key, x => (IGridRowStorageItem)x.Value);
                            return;
                        }

                        _values = new Dictionary<TKey, TRow>();
                        _baseValues = new Dictionary<IStorageKey, IGridRowStorageItem>();
                    }
        }

        /// <summary>
        /// Returns the grid's rows as one group named by GridKey in decimal, so grid key 7 gives
        /// the group "7".
        /// </summary>
        public override IDictionary<string, Dictionary<IStorageKey, IGridRowStorageItem>> GetExportGroupData()
        {
            var rows = BaseValues;

            if (!rows.Any())
            {
                // With no rows, one row of ValueType is created and initialized under the key
                // parsed from GridKey, so the export always holds at least one row.
                GridRowStorageItem si = (GridRowStorageItem)Activator.CreateInstance(ValueType);
                si.Init(GetInnerStorageKey((long)GridKey), 1, StorageItemInstance, new Logger<GridRowStorageItem>(new LoggerFactory()));
                rows = new Dictionary<IStorageKey, IGridRowStorageItem> { [si.SK] = si };
            }

            // The cast needs rows to be a Dictionary, which both InitValues and the branch above
            // produce.
            return new Dictionary<string, Dictionary<IStorageKey, IGridRowStorageItem>> { [GridKey.ToString()] = (Dictionary<IStorageKey, IGridRowStorageItem>)rows };
        }

        public sealed override IStorageKey GetInnerStorageKey(string key) => GetStorageKey(key);

        public sealed override IStorageKey GetInnerStorageKey(long key) => GetStorageKey(key);

        public override Type ValueType => _valueType ?? (_valueType = typeof(TRow));

        public bool ContainsInnerKey(TKey innerKey) => Keys.Contains(innerKey);

        /// <summary>
        /// An unknown key is logged and answered with the storage's default row instead of null or
        /// an exception.
        /// </summary>
        public TRow Get(TKey key)
        {
            if (!ContainsInnerKey(key))
            {
                Log?.LogError("Grid '{0}' not contains key '{1}', return default.", GetType().Name, key);
                return (TRow)StorageItemInstance.GetDefault(GetInnerStorageKey(key), ValueType, Version);
            }

            // Once all rows are loaded, the cached dictionary is used. Before that, or when the
            // key is unexpectedly absent from it, the single row is fetched from storage.
            if (_values != null)
            {
                if (Values.TryGetValue(key, out var row)) return row;
                Log?.LogError("Strange situation. Grid '{0}' not found in values by key '{1}'.", GetType().Name, key);
            }

            return GetRow(GetInnerStorageKey(key));
        }


        public bool TryGet(TKey key, [NotNullWhen(true)] out TRow? value)
        {
            if (!ContainsInnerKey(key))
            {
                value = default;
                return false;
            }

            // Once rows are loaded, the result follows the cached dictionary. Before that, any
            // known key returns true with a row fetched from storage.
            if (_values != null)
                return Values.TryGetValue(key, out value);

            value = GetRow(GetInnerStorageKey(key))!;
            return true;
        }

        /// <summary>
        /// The numeric key is parsed to TKey first, so it goes through the same membership check
        /// and logging as Get(TKey).
        /// </summary>
        public override IGridRowStorageItem Get(long key) => Get(Parse(key));
        protected override IGridRowStorageItem Get(IStorageKey key) => GetRow(key);
        /// <summary>
        /// String keys go straight to storage without being checked against Keys.
        /// </summary>
        public TRow Get(string key) => GetRow(GetStorageKey(key));
        private TRow GetRow(IStorageKey key) => StorageItemInstance.Get<TRow>(key, Version);

        private Dictionary<IStorageKey, IBaseStorageItem> GetAllRows(HashSet<IStorageKey> keys) => StorageItemInstance.GetAll(keys, ValueType, Version);

        private Dictionary<TKey, TRow> GetAllInnerRows(IEnumerable<IStorageKey<TKey>> keys) => StorageItemInstance.GetAllInner<TKey, TRow>(new HashSet<IStorageKey>(keys), Version);

        /// <summary>
        /// The HashSet merges duplicate keys before the storage call.
        /// </summary>
        public IEnumerable<TRow> Get(IEnumerable<TKey> keys) => StorageItemInstance.Get<TRow>(new HashSet<IStorageKey>(keys.Select(GetInnerStorageKey)), Version);
        public IEnumerable<TRow> Get(IEnumerable<string> keys) => StorageItemInstance.Get<TRow>(new HashSet<IStorageKey>(keys.Select(GetStorageKey)), Version);

        /// <summary>
        /// The cache dictionary is created once under a lock; entries are then added without the
        /// lock, through the ConcurrentDictionary.
        /// </summary>
        public GridRowStorageKey<TKey> GetInnerStorageKey(TKey innerKey)
        {
            if (_innerStorageKeyCache == null)
                lock (_lockObjForInnerStorageKeyCache)
                    _innerStorageKeyCache ??= new ConcurrentDictionary<TKey, GridRowStorageKey<TKey>>();

            if (!_innerStorageKeyCache.ContainsKey(innerKey))
                _innerStorageKeyCache[innerKey] = CreateGridStorageKey(innerKey);

            return _innerStorageKeyCache[innerKey];
        }

        /// <summary>
        /// Combines the primary key length, the inner key, the grid key byte and the inner key's
        /// bytes from Parse.
        /// </summary>
        private GridRowStorageKey<TKey> CreateGridStorageKey(TKey innerKey) => new(InnerGridPrimaryKeyLength, innerKey, GridKey, Parse(innerKey));

        /// <summary>
        /// Loads every row in one call, then preloads each row in turn.
        /// </summary>
        public override void PreLoad()
        {
            base.PreLoad();

            InitValues();

            foreach (var o in Values)
                o.Value.PreLoad();
        }

        public override void PreLoadWithLocalized(params string[] languages)
        {
            // Calls the base preload rather than this class's PreLoad, then loads and preloads
            // each row itself.
            base.PreLoad();
            InitValues();

            List<LocalizedSK> keys = new();

            foreach (var o in Values)
            {
                o.Value.PreLoad();
                keys.AddRange(LocalizedKeys(languages, o.Value.SK));
            }

            // The localized entries for every row and every requested language are fetched
            // together in one storage call.
            StorageItemInstance.GetAll(new HashSet<IStorageKey>(keys), typeof(LocalizedSI), Version);
        }

        private GridRowStorageKey<TKey> GetStorageKey(string innerKey) => GetInnerStorageKey(Parse(innerKey));
        private GridRowStorageKey<TKey> GetStorageKey(long innerKey) => GetInnerStorageKey(Parse(innerKey));

        private readonly object _lockObjForKeys = new();
        private readonly object _lockObjForInnerKeys = new();
        private readonly object _lockObjForValues = new();
        private readonly object _lockObjForInnerStorageKeyCache = new();
    }
}
