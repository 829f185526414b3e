#if NETSTANDARD2_0
namespace System.Diagnostics.CodeAnalysis
{
    /// <summary>Specifies that the method will not return if the associated Boolean parameter is passed the specified value.</summary>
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
