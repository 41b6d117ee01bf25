/*
 * Pairs a response value with an error string; both properties are freely settable.
 */
namespace Melmenex.Ide.TargetCore
{
    public class RemoteCallResult<TResponse>
    {
        public string Error { get; set; }
        public TResponse Response { get; set; }
    }
}
