/*
 * Maps each CLR type to one shared BaseDataType. When the class initializes, it instantiates every
 * concrete non-generic BaseDataType in this assembly, keyed by source type, and adds a
 * ValueDataType for bool and each numeric type. Any other type is built by Create on its first
 * GetValue. The generic data types resolve their element or member types through GetValue as well,
 * so nested types such as List<int[]> resolve recursively.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Sellerix.ByteParser.DataTypes;
using Sellerix.ByteParser.DataTypes.Generic;
using Sellerix.ByteParser.DataTypes.Generic.DTO;
using Sellerix.Types.Interfaces;

namespace Sellerix.ByteParser {
    /// <summary>
    /// One data type per CLR type, cached. The concrete non-generic data types of this assembly
    /// are found by reflection and keyed by their source type; the others are made on first
    /// request.
    /// </summary>
    public static class BaseLibrary {

        private static readonly ConcurrentDictionary<Type, BaseDataType> DataTypes = CreateDataTypes();

        public static BaseDataType<T> GetValue<T>() => (BaseDataType<T>)typeof(T).GetValue();

        /// <summary>
        /// Under a race, GetOrAdd may run Create twice for one type, but only one result is kept.
        /// </summary>
        public static BaseDataType GetValue(this Type type) => DataTypes.GetOrAdd(type, Create);

        /// <summary>
        /// Makes the data type of an enum, T[], List&lt;T&gt;, value tuple or IBaseDTO struct.
        /// </summary>
        private static BaseDataType Create(Type type) {
            // For example, int[] gives ArrayDataType<int>, List<string> gives ListDataType<string>
            // and (int, string) gives a DtoDataType; an unregistered class throws.
            var dataType =
                type.IsEnum ? typeof(EnumDataType<>).MakeGenericType(type)
                : type.IsArray ? typeof(ArrayDataType<>).MakeGenericType(type.GetElementType())
                : type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)
                    ? typeof(ListDataType<>).MakeGenericType(type.GetGenericArguments())
                : type.IsValueType && (type.Name.StartsWith("ValueTuple`") || typeof(IBaseDTO).IsAssignableFrom(type))
                    ? typeof(DtoDataType<>).MakeGenericType(type)
                : throw new NotSupportedException($"No data type for {type.FullName}");

            return (BaseDataType)Activator.CreateInstance(dataType);
        }

        private static ConcurrentDictionary<Type, BaseDataType> CreateDataTypes() {
            // Each found type needs a public parameterless constructor; ValueDataType is generic,
            // so it is skipped here and added below.
            var found = typeof(BaseLibrary).Assembly.GetTypes()
                .Where(t => typeof(BaseDataType).IsAssignableFrom(t) && !t.IsAbstract && !t.IsGenericType)
                .Select(t => (BaseDataType)Activator.CreateInstance(t));
            // Two found types with the same source type make ToDictionary throw.
            var dataTypes = new ConcurrentDictionary<Type, BaseDataType>(found.ToDictionary(d => d.GetSourceType));

            // Size is the number of bytes BinaryWriter writes for T; parsing uses the invariant
            // culture, so "1.5" reads the same under any thread culture.
            void Add<T>(byte size, Action<BinaryWriter, T> write, Func<BinaryReader, T> read, Func<string, IFormatProvider, T> parse) where T : struct =>
                dataTypes[typeof(T)] = new ValueDataType<T>(size, write, read, s => parse(s, CultureInfo.InvariantCulture));

            Add<bool>(1, (w, v) => w.Write(v), r => r.ReadBoolean(), (s, _) => bool.Parse(s));
            Add<byte>(1, (w, v) => w.Write(v), r => r.ReadByte(), byte.Parse);
            Add<sbyte>(1, (w, v) => w.Write(v), r => r.ReadSByte(), sbyte.Parse);
            Add<short>(2, (w, v) => w.Write(v), r => r.ReadInt16(), short.Parse);
            Add<ushort>(2, (w, v) => w.Write(v), r => r.ReadUInt16(), ushort.Parse);
            Add<int>(4, (w, v) => w.Write(v), r => r.ReadInt32(), int.Parse);
            Add<uint>(4, (w, v) => w.Write(v), r => r.ReadUInt32(), uint.Parse);
            Add<long>(8, (w, v) => w.Write(v), r => r.ReadInt64(), long.Parse);
            Add<ulong>(8, (w, v) => w.Write(v), r => r.ReadUInt64(), ulong.Parse);
            Add<float>(4, (w, v) => w.Write(v), r => r.ReadSingle(), float.Parse);
            Add<double>(8, (w, v) => w.Write(v), r => r.ReadDouble(), double.Parse);

            return dataTypes;
        }
    }
}
