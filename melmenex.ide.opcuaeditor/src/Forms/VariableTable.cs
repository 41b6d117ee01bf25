using System.Windows.Forms;

namespace melmenex.ide.opcuaeditor.Forms
{
    /// <summary>
    /// The tree of the server's nodes. Checked leaves become variables.
    /// </summary>
    public class VariableTable : UserControl
    {
        public TreeView treeView = new TreeView() { Name = "treeView", CheckBoxes = true, Dock = DockStyle.Fill };

        public VariableTable()
        {
            Controls.Add(treeView);
        }
    }
}
