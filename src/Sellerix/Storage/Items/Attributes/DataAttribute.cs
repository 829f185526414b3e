using System;

namespace Sellerix.Storage.Items.Attributes {
    /// <summary>
    /// Marks a record field: Index is its slot in the record's bytes, Desc its name (the property
    /// name when empty).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class DataAttribute : Attribute {

        public string Desc { get; set; }

        public byte Index { get; set; }
    }
}
