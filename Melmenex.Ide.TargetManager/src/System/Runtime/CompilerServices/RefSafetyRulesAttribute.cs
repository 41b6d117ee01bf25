/*
 * Declares a module-only, single-use, non-inherited attribute whose constructor records its
 * integer argument as Version.
 */
namespace System.Runtime.CompilerServices
{
    [System.AttributeUsage(System.AttributeTargets.Module, AllowMultiple = false, Inherited = false)]
    sealed partial class RefSafetyRulesAttribute : Attribute
    {
        public RefSafetyRulesAttribute(int e)
        {
            Version = e;
        }
    }
}
