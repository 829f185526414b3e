/*
 * Supplies each storage type's field descriptions by index for BaseStorageItem: an attribute's
 * Desc when set, otherwise the property's name. Indexes with no property stay null.
 */
using System.Collections.Generic;
using Sellerix.Extensions;
using Sellerix.Storage.Items.Attributes;

namespace Sellerix.Storage.StorageTypeCache {
    
    public class DescriptionStorageTypeCache : BaseStorageTypeCache<string> {

        public static readonly DescriptionStorageTypeCache Instance = new DescriptionStorageTypeCache();

        protected override string[] GetElements(IList<CachedProperty<DataAttribute>> cachedProperties, int size) {
            var lst = new string[size];

            foreach (var cachedProperty in cachedProperties) {
                var dataAttribute = cachedProperty.AttributeT;
                lst[dataAttribute.Index] = string.IsNullOrEmpty(dataAttribute.Desc) ? cachedProperty.PropertyName : dataAttribute.Desc;
            }

            return lst;
        }
    }
}
