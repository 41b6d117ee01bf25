using Opc.Ua;
using Opc.Ua.Client;
using System.Threading.Tasks;

namespace melmenex.ide.opcuaeditor.Commons
{
    /// <summary>
    /// One connection to an OPC UA server and the browsing over it.
    /// </summary>
    public class Client
    {
        public Session m_session;

        /// <summary>
        /// The continuation does not return to the caller's context, so callers may block on the
        /// result from the UI thread.
        /// </summary>
        public async Task<Session> Connect(string url)
        {
            m_session = await Session.Create(url).ConfigureAwait(false);
            return m_session;
        }

        /// <summary>
        /// Browses every description and returns all references found, in order.
        /// </summary>
        public ReferenceDescriptionCollection BrowsesVar(BrowseDescriptionCollection nodesToBrowse)
        {
            ReferenceDescriptionCollection references = new ReferenceDescriptionCollection();
            foreach (BrowseDescription nodeToBrowse in nodesToBrowse.ToArray())
            {
                references.AddRange(m_session.Browse(nodeToBrowse));
            }
            return references;
        }
    }
}
