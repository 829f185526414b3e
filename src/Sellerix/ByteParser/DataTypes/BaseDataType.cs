using System;
using System.IO;

namespace Sellerix.ByteParser.DataTypes {
    /// <summary>
    /// Turns one field's value into bytes and back. Size is the bytes of a fixed-size value, or the
    /// size of the length prefix for text and collections.
    /// </summary>
    public abstract class BaseDataType {

        public abstract byte Size { get; }

        public abstract Type GetSourceType { get; }

        /// <summary>
        /// Never null: reference types give an empty value.
        /// </summary>
        public abstract object GetDefaultObject { get; }

        public abstract bool Validate(object data);

        public abstract bool IsObjectsChanged(object oldObject, object newObject);

        public abstract void ToByteArray(BinaryWriter writer, object data);

        public abstract object ToObject(BinaryReader reader);

        public abstract object ToObject(string value);
    }

    public abstract class BaseDataType<T> : BaseDataType {

        public override Type GetSourceType => typeof(T);

        public override object GetDefaultObject => default(T);

        public override bool Validate(object data) => data is T;

        public override bool IsObjectsChanged(object oldObject, object newObject) => !Equals(oldObject, newObject);

        public override void ToByteArray(BinaryWriter writer, object data) => WriteData(writer, (T)data);

        public override object ToObject(BinaryReader reader) => Read(reader);

        public override object ToObject(string value) => CustomParse(value);

        public abstract void WriteData(BinaryWriter writer, T data);

        protected abstract T Read(BinaryReader reader);

        public abstract T CustomParse(string value);
    }
}
