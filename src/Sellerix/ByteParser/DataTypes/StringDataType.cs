using System.IO;

namespace Sellerix.ByteParser.DataTypes {
    /// <summary>
    /// BinaryWriter's length-prefixed UTF-8. Size is the smallest prefix, one byte.
    /// </summary>
    public class StringDataType : BaseDataType<string> {

        public override byte Size => 1;

        public override object GetDefaultObject => string.Empty;

        public override void WriteData(BinaryWriter writer, string data) => writer.Write(data);

        protected override string Read(BinaryReader reader) => reader.ReadString();

        public override string CustomParse(string value) => value;
    }
}
