namespace melmenex.ide.opcuaeditor.NodeBrower
{
    /// <summary>
    /// A note on a node the editor cannot handle.
    /// </summary>
    public class ServerErrorNodeDescription
    {
        public string Description { get; set; }
    }
}
