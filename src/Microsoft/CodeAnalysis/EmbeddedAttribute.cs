/*
 * Declares an empty sealed attribute that carries no data; only its presence matters.
 */
#nullable enable

namespace Microsoft.CodeAnalysis;

internal sealed class EmbeddedAttribute : System.Attribute
{
}
