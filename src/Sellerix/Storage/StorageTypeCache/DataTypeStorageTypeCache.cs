/*
 * Supplies each storage type's data types by field index, which DataTypesToBytesBinder uses to
 * convert between bytes and objects. The data type instance comes from GetValue on the property's
 * type.
 */
using System;
using System.Collections.Generic;
using Sellerix.Extensions;
using Sellerix.ByteParser;
using Sellerix.ByteParser.DataTypes;
using Sellerix.Storage.Items.Attributes;

namespace Sellerix.Storage.StorageTypeCache {
    
    public class DataTypeStorageTypeCache : BaseStorageTypeCache<BaseDataType> {

        public static readonly DataTypeStorageTypeCache Instance = new DataTypeStorageTypeCache();

        protected override BaseDataType[] GetElements(IList<CachedProperty<DataAttribute>> cachedProperties, int size) {
            var lst = new BaseDataType[size];

            foreach (var cachedProperty in cachedProperties) {
                var dataAttribute = cachedProperty.AttributeT;

                var baseDataType = cachedProperty.PropertyType.GetValue();
                var baseDataTypeSourceType = baseDataType.GetSourceType;
                // A data type whose source type is Nullable<> is not stored, so its slot stays
                // null.
                if (!baseDataTypeSourceType.IsGenericType ||
                    baseDataTypeSourceType.GetGenericTypeDefinition() != typeof(Nullable<>))
                    lst[dataAttribute.Index] = baseDataType;
            }

            return lst;
        }
    }
}
