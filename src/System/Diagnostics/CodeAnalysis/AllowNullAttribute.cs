#if NETSTANDARD2_0
using System;

namespace System.Diagnostics.CodeAnalysis
{
    /// <summary>Specifies that <see langword="null"/> is allowed as an input even if the corresponding type disallows it.</summary>
    /// <remarks>
    /// <para>The C# compiler understands the semantics of the attributes and will enforce them: If an enforced
    /// attribute is applied to a parameter, the compiler will help enforce that null checks are performed
    /// for the parameter.  If it is applied to a property or field of a field-backed property, the compiler will
    /// help ensure that null checks are performed before that field or property can be assigned.  If it is applied to
    /// a method (for attributes that have semantics associated with return values), the compiler tracks the cases where the
    /// method returns non-null, etc.</para>
    /// <para>In addition to helping make nullability attributes enforceable, the compiler also uses this
    /// information to improve the quality of the general nullability warnings that it produces, such as flowing state.</para>
    /// <para>For most of these attributes, they often describe state that exists on other input parameters, and thus
    /// need those arguments to be passed to the attribute.  The provided arguments are either the string names
    /// of those parameters, or for instance methods, the attribute may also refer to `this` by using the empty string.  Examples
    /// of these usages of the attributes are provided in the individual attribute descriptions.</para>
    /// </remarks>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Parameter | AttributeTargets.Property, Inherited = false)]
    [ExcludeFromCodeCoverage]
    [DebuggerNonUserCode]
    internal sealed class AllowNullAttribute : Attribute
    {
        /// <summary>Initializes the attribute.</summary>
        public AllowNullAttribute() { }
    }
}
#endif
