#if NETSTANDARD2_0
namespace System.Diagnostics.CodeAnalysis
{
    /// <summary>Specifies that a method will never return.</summary>
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    [ExcludeFromCodeCoverage]
    [DebuggerNonUserCode]
    internal sealed class DoesNotReturnAttribute : Attribute
    {
        /// <summary>Initializes a new instance of the <see cref="DoesNotReturnAttribute"/> class.</summary>
        public DoesNotReturnAttribute() { }
    }
}
#endif
