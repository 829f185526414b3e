/*
 * Resolves each member's data type once, in the constructor, and reuses that list in the same
 * order for writing, reading, parsing and rebuilding, so all four stay aligned. Rebuilding sets
 * the members on a boxed default, so IBaseDTO properties need setters.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Sellerix.Types.Interfaces;

namespace Sellerix.ByteParser.DataTypes.Generic.DTO {
    /// <summary>
    /// A value tuple's fields or an IBaseDTO struct's public properties, in declaration order,
    /// written one after another. Text is the members joined by ',', with spaces and an outer
    /// "( )" ignored, so a tuple's ToString parses back.
    /// </summary>
    public class DtoDataType<T> : BaseDataType<T>, IBaseDTODataType where T : struct {

        private readonly (MemberInfo Member, BaseDataType DataType)[] _members;

        public DtoDataType() {
            var members = typeof(IBaseDTO).IsAssignableFrom(typeof(T))
                ? typeof(T).GetProperties(BindingFlags.Instance | BindingFlags.Public)
                : typeof(T).GetFields().Cast<MemberInfo>();

            // MetadataToken order stands in for declaration order; a member of an unsupported type
            // throws here.
            _members = members.OrderBy(m => m.MetadataToken)
                .Select(m => (m, (m as FieldInfo)?.FieldType.GetValue() ?? ((PropertyInfo)m).PropertyType.GetValue()))
                .ToArray();
        }

        public byte PropertiesCount => (byte)_members.Length;

        /// <summary>
        /// For (int, short) this is 4 + 2 = 6; the byte cast wraps past 255.
        /// </summary>
        public override byte Size => (byte)_members.Sum(m => m.DataType.Size);

        public override void WriteData(BinaryWriter writer, T data) {
            foreach (var (member, dataType) in _members)
                dataType.ToByteArray(writer, member is FieldInfo field ? field.GetValue(data) : ((PropertyInfo)member).GetValue(data));
        }

        protected override T Read(BinaryReader reader) => Create(_members.Select(m => m.DataType.ToObject(reader)).ToArray());

        public override T CustomParse(string value) {
            var texts = value.Replace(" ", "").TrimStart('(').TrimEnd(')').Split(',');
            // For (int, int), "(1, 2)" splits into "1" and "2"; fewer texts than members throws
            // IndexOutOfRangeException.
            return Create(_members.Select((m, i) => m.DataType.ToObject(texts[i])).ToArray());
        }

        private T Create(object[] values) {
            // Boxed so that each SetValue changes this one copy; setting fields on the unboxed
            // struct would change a temporary copy and lose every value.
            object data = default(T);

            for (var i = 0; i < _members.Length; i++)
                if (_members[i].Member is FieldInfo field)
                    field.SetValue(data, values[i]);
                else
                    ((PropertyInfo)_members[i].Member).SetValue(data, values[i]);

            return (T)data;
        }
    }
}
