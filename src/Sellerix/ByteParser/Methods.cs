using System.Collections.Generic;
using System.IO;
using Sellerix.ByteParser.DataTypes;

namespace Sellerix.ByteParser {
    public static class Methods {

        /// <summary>
        /// Reads one value per data type, in order.
        /// </summary>
        public static object[] ToObjects(IList<BaseDataType> dataTypes, byte[] bytes) {
            using var reader = new BinaryReader(new MemoryStream(bytes));
            var objects = new object[dataTypes.Count];

            for (var i = 0; i < objects.Length; i++)
                objects[i] = dataTypes[i].ToObject(reader);

            return objects;
        }

        public static byte[] ToByteArray(IList<BaseDataType> dataTypes, object[] objects) {
            using var stream = new MemoryStream();
            using (var writer = new BinaryWriter(stream))
                for (var i = 0; i < dataTypes.Count; i++)
                    dataTypes[i].ToByteArray(writer, objects[i]);

            return stream.ToArray();
        }

        /// <summary>
        /// Parses each text with its data type, then writes the parsed objects.
        /// </summary>
        public static byte[] ToByteArray(IList<BaseDataType> dataTypes, string[] strings, out object[] objects) {
            objects = new object[dataTypes.Count];

            for (var i = 0; i < objects.Length; i++)
                objects[i] = dataTypes[i].ToObject(strings[i]);

            return ToByteArray(dataTypes, objects);
        }

        public static byte[] ToBytes<T>(this T data, BaseDataType<T> dataType) =>
            ToByteArray(new BaseDataType[] { dataType }, new object[] { data });

        /// <summary>
        /// Bytes shorter than the data type's Size are padded with zeros first, so trimmed key
        /// bytes (none at all for 0) read back.
        /// </summary>
        public static T ToDataType<T>(this byte[] bytes, BaseDataType<T> dataType) {
            if (bytes.Length < dataType.Size)
                System.Array.Resize(ref bytes, dataType.Size);

            return (T)ToObjects(new BaseDataType[] { dataType }, bytes)[0];
        }
    }
}
