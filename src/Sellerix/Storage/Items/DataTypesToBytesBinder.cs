/*
 * Binds a type's DataAttribute properties to a row of values and to a byte form, converting
 * through Methods.ToObjects and Methods.ToByteArray with the type's data type list from
 * DataTypeStorageTypeCache. Init with bytes stores them and defers decoding until Data is first
 * read, while Init with objects or strings fills Data and encodes Bytes at once. SetObject changes
 * only Data, so Bytes stays stale until GetBytes is called. Get<T> sends localized indexes to the
 * subclass's GetLocalized and only logs a cast mismatch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.Logging;
using Sellerix.ByteParser;
using Sellerix.ByteParser.DataTypes;
using Sellerix.ByteParser.DataTypes.Generic;
using Sellerix.Storage.DataTypes;
using Sellerix.Storage.Interfaces.Items;
using Sellerix.Storage.StorageTypeCache;

namespace Sellerix.Storage.Items {
    public abstract class DataTypesToBytesBinder {

        /// <summary>
        /// Null until an Init sets it or the Data getter decodes Bytes.
        /// </summary>
        private object[] _data;

        private IList<BaseDataType> _baseDataTypes;

        private IList<object> _defaultValues;

        /// <summary>
        /// Cached sum of the data types' fixed sizes, computed once.
        /// </summary>
        private int? _baseDataTypesSize;

        protected abstract string StorageKeyString { get; }

        [return: System.Diagnostics.CodeAnalysis.NotNull]
        public abstract string GetLocalized(byte index);

        protected ILogger Log { get; private set; }

        protected byte[] Bytes { get; set; }

        /// <summary>
        /// The first read decodes Bytes; null Bytes decode as an empty array.
        /// </summary>
        public object[] Data { get => _data ?? (_data = GetData()); private set => _data = value; }

        private object[] GetData() => Methods.ToObjects(this.BaseDataTypes, this.Bytes ?? Array.Empty<byte>());

        public IList<BaseDataType> BaseDataTypes => _baseDataTypes ?? (_baseDataTypes = GetBaseDataTypes());

        private BaseDataType[] GetBaseDataTypes()
            => DataTypeStorageTypeCache.Instance.Get(GetType());

        /// <summary>
        /// Built once, in the same order as BaseDataTypes, one default object per data type.
        /// </summary>
        public IList<object> GetDefaultValues {
            get {
                if (this._defaultValues != null)
                    return this._defaultValues;

                this._defaultValues = new List<object>(BaseDataTypes.Count);
                foreach (var baseDataType in BaseDataTypes)
                    this._defaultValues.Add(baseDataType.GetDefaultObject);

                return this._defaultValues;
            }
        }

        /// <summary>
        /// LocalizedDictionaryDataType reports size 0, so a type whose only fields are localized
        /// has a total of 0 and accepts empty bytes.
        /// </summary>
        private int BaseDataTypesSize {
            get {
                if (_baseDataTypesSize.HasValue)
                    return _baseDataTypesSize.Value;

                var count = 0;
                foreach (var bdt in BaseDataTypes)
                    count += bdt.Size;
                _baseDataTypesSize = count;

                return _baseDataTypesSize.Value;
            }
        }

        /// <summary>
        /// Null or empty bytes are accepted only when the total size is 0; otherwise the error is
        /// logged and Bytes is left unchanged.
        /// </summary>
        public bool Init(byte[] bytes, ILogger log) {
            Log = log;

            if (bytes == null || bytes.Length == 0) {
                if (BaseDataTypesSize != 0) {
                    Log.LogError("DataTypesToBytesBinder.Init - BaseDataTypes.Count == 0");
                    return false;
                }
            }

            this.Bytes = bytes;
            return true;
        }

        /// <summary>
        /// Null or empty data is refused when the type has data types; with none, null becomes an
        /// empty array. Bytes are encoded at once from the given objects.
        /// </summary>
        protected bool Init(object[] data, ILogger log) {
            Log = log;

            if (data == null || data.Length == 0) {
                if (BaseDataTypes.Count != 0)
                    return false;
            }

            this.Data = data ?? Array.Empty<object>();
            this.DataToBytes();

            return true;
        }

        public bool Init(ILogger log) => Init(this.GetDefaultValues.ToArray(), log);

        /// <summary>
        /// ToByteArray parses the strings into objects and bytes in one pass, so Data and Bytes
        /// start out matching.
        /// </summary>
        protected void Init(string[] strings, ILogger log) {
            Log = log;

            this.Bytes = Methods.ToByteArray(this.BaseDataTypes, strings, out var objects);
            this.Data = objects;
        }

        [return: System.Diagnostics.CodeAnalysis.NotNull]
        protected object GetObject(int index) {
            // The index must fit both the data types and the decoded row; then the stored value is
            // checked against its data type before it is returned.
            if (index < 0 || index >= BaseDataTypes.Count || index >= Data.Length)
                throw new IndexOutOfRangeException($"Requested out of bounds storage index for key {StorageKeyString}, at index {index}");

            var obj = this.Data[index];
            
            if(!BaseDataTypes[index].Validate(obj))
                throw new InvalidOperationException($"Incorrect data type for key {StorageKeyString}, at index {index}, requested type {obj.GetType().Name}, desired type {BaseDataTypes[index].GetType().Name}.");
                
            return obj;
        }

        protected bool IsLocalized(byte index) => BaseDataTypes[index] is LocalizedDictionaryDataType;

        [return: System.Diagnostics.CodeAnalysis.NotNull]
        protected T Get<T>(byte index) {
            var requestedType = typeof(T);

            // A localized field read as string goes to GetLocalized; any other requested type logs
            // a warning and falls through to the raw stored object.
            if (IsLocalized(index)) {
                if (requestedType == typeof(string))
                    return (T)(object) GetLocalized(index);

                this.Log?.LogWarning("DataTypesToBytesBinder.Get - Incorrect cast type for key {0}, at index {1}, cast type {2}, desired type {3}.", StorageKeyString, index, requestedType, typeof(string));
            }

            // A mismatch is only logged; the cast below can still throw InvalidCastException.
            if (this.BaseDataTypes[index].GetSourceType != requestedType) {
                this.Log?.LogWarning("DataTypesToBytesBinder.Get - Incorrect cast type for key {0}, at index {1}, cast type {2}, desired type {3}.", StorageKeyString, index, requestedType, BaseDataTypes[index].GetType());
            }
            
            return (T) GetObject(index);
        }

        /// <summary>
        /// Out of range or invalid values are logged and dropped without an exception; Bytes is not
        /// re-encoded here.
        /// </summary>
        protected void SetObject(object value, int index) {

            if (BaseDataTypes.Count <= index) {
                Log?.LogError("DataTypesToBytesBinder.SetObject - Requested out of bounds storage index for key {0}, at index {1}, requested type {2}.", StorageKeyString, index, value.GetType().Name);
                return;
            }

            if (!BaseDataTypes[index].Validate(value)) {
                Log?.LogError("DataTypesToBytesBinder.SetObject - Incorrect storage type for key {0}, at index {1}, requested type {2}, desired type {3}.", StorageKeyString, index, value.GetType().Name, BaseDataTypes[index].GetType().Name);
                return;
            }

            this.Data[index] = value;
        }

        public bool IsObjectsChanged(object[] newObjects) =>
            IsObjectsChanged(this.BaseDataTypes, this.Data, newObjects);

        /// <summary>
        /// Each data type judges its own pair and the scan stops at the first change; newObjects
        /// must hold at least one entry per data type.
        /// </summary>
        private static bool IsObjectsChanged(IList<BaseDataType> dataTypes, object[] oldObjects,
                    object[] newObjects) {

            for (var i = 0; i < dataTypes.Count; i++)
                if (dataTypes[i].IsObjectsChanged(oldObjects[i], newObjects[i]))
                    return true;

            return false;
        }

        protected void DataToBytes() => this.GetBytes();

        public byte[] GetBytes() => this.Bytes = Methods.ToByteArray(this.BaseDataTypes, this.Data);

        /// <summary>
        /// Reading Data forces the bytes to be decoded now rather than on first use.
        /// </summary>
        public virtual void PreLoad() => _ = Data;

        /// <summary>
        /// Yields one key per localized field per language, ordered by field index, then by
        /// language order.
        /// </summary>
        protected IEnumerable<LocalizedSK> LocalizedKeys(IList<string> languages, IStorageKey storageKey) {
            for (byte i = 0; i < BaseDataTypes.Count; i++)
                if (BaseDataTypes[i] is LocalizedDictionaryDataType)
                    foreach (var lng in languages)
                        yield return LocalizedSK.Create(storageKey, lng, i);
        }

        /// <summary>
        /// Collects the indexes whose data type is T, with their values cast to T1; the byte loop
        /// counter limits this to 256 fields.
        /// </summary>
        public Dictionary<byte, T1> GetIndexes<T, T1>() where T : BaseDataType<T1> {
            var res = new Dictionary<byte, T1>();

            for (byte i = 0; i < BaseDataTypes.Count; i++)
                if (this.BaseDataTypes[i] is T)
                    res.Add(i, (T1)GetObject(i));

            return res;
        }
    }
}
