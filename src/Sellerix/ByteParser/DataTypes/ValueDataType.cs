using System;
using System.IO;

namespace Sellerix.ByteParser.DataTypes {
    /// <summary>
    /// A bool or number of fixed size, written with BinaryWriter's own encoding. BaseLibrary makes
    /// one per type.
    /// </summary>
    public class ValueDataType<T> : BaseDataType<T> where T : struct {

        private readonly byte _size;

        private readonly Action<BinaryWriter, T> _write;

        private readonly Func<BinaryReader, T> _read;

        private readonly Func<string, T> _parse;

        public ValueDataType(byte size, Action<BinaryWriter, T> write, Func<BinaryReader, T> read, Func<string, T> parse) {
            _size = size;
            _write = write;
            _read = read;
            _parse = parse;
        }

        public override byte Size => _size;

        public override void WriteData(BinaryWriter writer, T data) => _write(writer, data);

        protected override T Read(BinaryReader reader) => _read(reader);

        public override T CustomParse(string value) => _parse(value);
    }
}
