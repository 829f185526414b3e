/*
 * A property's name and type together with its T attribute, as TypeExt.GetCachedProperties caches
 * them per type.
 */
using System;
using System.Reflection;

namespace Sellerix.Extensions {
    public class CachedProperty<T> where T : Attribute {

        public CachedProperty(PropertyInfo property, T attribute) {
            AttributeT = attribute;
            PropertyName = property.Name;
            PropertyType = property.PropertyType;
        }

        public T AttributeT { get; }

        public string PropertyName { get; }

        public Type PropertyType { get; }
    }
}
