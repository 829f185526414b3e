using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Sellerix.Extensions {
    public static class TypeExt {

        /// <summary>
        /// The instance properties, public or not (a base class's protected ones too), that carry
        /// T. Built once per type and attribute.
        /// </summary>
        public static IList<CachedProperty<T>> GetCachedProperties<T>(this Type type) where T : Attribute =>
            PropertyCache<T>.Cache.GetOrAdd(type, t => t
                .GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Select(p => (Property: p, Attribute: p.GetCustomAttribute<T>()))
                .Where(x => x.Attribute != null)
                .Select(x => new CachedProperty<T>(x.Property, x.Attribute))
                .ToArray());

        private static class PropertyCache<T> where T : Attribute {
            public static readonly ConcurrentDictionary<Type, IList<CachedProperty<T>>> Cache =
                new ConcurrentDictionary<Type, IList<CachedProperty<T>>>();
        }
    }
}
