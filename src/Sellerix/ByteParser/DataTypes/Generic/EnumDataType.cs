using System;
using System.IO;

namespace Sellerix.ByteParser.DataTypes.Generic {
    /// <summary>
    /// Stored as the enum's underlying integer; text is a member's name or its number.
    /// </summary>
    public class EnumDataType<T> : BaseDataType<T> where T : struct, Enum {

        private readonly BaseDataType _underlying = Enum.GetUnderlyingType(typeof(T)).GetValue();

        public override byte Size => _underlying.Size;

        public override void WriteData(BinaryWriter writer, T data) =>
            _underlying.ToByteArray(writer, Convert.ChangeType(data, _underlying.GetSourceType));

        protected override T Read(BinaryReader reader) => (T)Enum.ToObject(typeof(T), _underlying.ToObject(reader));

        public override T CustomParse(string value) => (T)Enum.Parse(typeof(T), value);
    }
}
