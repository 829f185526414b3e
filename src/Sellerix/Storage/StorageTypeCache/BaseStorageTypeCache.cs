/*
 * Caches, per runtime type, an array built from the properties marked with DataAttribute, where
 * each property fills the slot at its attribute's Index and the subclass decides what the slot
 * holds. The length is the highest Index plus one, so indexes with no property keep their default,
 * and a type with no such property gets an empty array. The dictionary is thread-safe; two threads
 * missing at once may each build the array, and the later store replaces the earlier.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Sellerix.Extensions;
using Sellerix.Storage.Items.Attributes;

namespace Sellerix.Storage.StorageTypeCache {
    public abstract class BaseStorageTypeCache<T> {

        private readonly ConcurrentDictionary<Type, T[]> _cache = new ConcurrentDictionary<Type, T[]>();

        protected abstract T[] GetElements(IList<CachedProperty<DataAttribute>> cachedProperties, int size);

        public T[] Get(Type type) {
            if (_cache.ContainsKey(type))
                return _cache[type];

            var res = Create(type);
            _cache[type] = res;

            return res;
        }

        private T[] Create(Type type) {
            var cachedProperties = type.GetCachedProperties<DataAttribute>();
            int? maxCachedPropertyIndex = null;

            // Finds the highest Index: for indexes 0, 2, 1 the result is 2, giving an array of 3.
            foreach (var cachedProperty in cachedProperties) {
                var dataAttribute = cachedProperty.AttributeT;

                if (maxCachedPropertyIndex.HasValue && maxCachedPropertyIndex.Value >= dataAttribute.Index)
                    continue;

                maxCachedPropertyIndex = dataAttribute.Index;
            }

            return maxCachedPropertyIndex == null
                    ? Array.Empty<T>()
                    : GetElements(cachedProperties, maxCachedPropertyIndex.Value + 1);
        }
    }
}
