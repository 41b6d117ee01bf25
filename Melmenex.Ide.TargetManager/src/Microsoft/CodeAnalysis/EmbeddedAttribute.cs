/*
 * Declares an empty sealed attribute type with no members or usage limits.
 */
namespace Microsoft.CodeAnalysis
{
    sealed class EmbeddedAttribute : System.Attribute
    {
    }
}
