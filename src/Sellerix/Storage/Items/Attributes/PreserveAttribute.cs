using System;

namespace Sellerix.Storage.Items.Attributes {
    /// <summary>
    /// A marker that keeps a type which is only created by reflection.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class PreserveAttribute : Attribute {
    }
}
