// The host's part for the OPC UA editor plug-in: builds a stand-in project that holds an OPC UA
// object under an application, asks the plug-in's editor factories whether they accept it, and
// opens the plug-in's Windows Forms dialog SelectedVariable for it. The dialog is driven as a
// user would: connect to the server, browse, tick every leaf, add read and write variables,
// delete one and finish. Then the project is printed.
//   OPCUA_ADDRESS_SPACES maps the server URL to an address space file (default: plant.txt here).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using _3S.CoDeSys.Core;
using _3S.CoDeSys.Core.Components;
using _3S.CoDeSys.Core.Views;
using IdeSdk;
using melmenex.ide.opcuaeditor;
using melmenex.ide.opcuaeditor.Forms;
using melmenex.ide.opcuaeditor.Object;

namespace OpcUaHost
{
    /// <summary>
    /// Main sets the address-space default, Run builds the object tree and runs the dialog while
    /// Drive plays the user inside its message loop, and Print walks the tree the dialog leaves
    /// behind.
    /// </summary>
    public static class Program
    {
        public const string Url = "opc.tcp://127.0.0.1:4840";
        /// <summary>
        /// Component ids of two editor factories. Run creates each one through ComponentManager and
        /// only prints whether it accepts OpcUaObject, so a false answer does not stop the run.
        /// </summary>
        static readonly Guid[] EditorFactories = { new Guid("{90E521A6-3FB2-4352-A935-12F840BF38D4}"), new Guid("{95ED6A97-F52B-4400-B8F7-658043B6B7C7}") };

        static int Main()
        {
            // The default is set only when the variable is unset, so a mapping given by the caller
            // wins. Its form is URL=file, here plant.txt beside the executable.
            if (Environment.GetEnvironmentVariable(Opc.Ua.Client.Session.AddressSpacesSetting) == null)
                Environment.SetEnvironmentVariable(Opc.Ua.Client.Session.AddressSpacesSetting, Url + "=" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "plant.txt"));
            Project project = Run(Url);
            Print(project.Handle, Guid.Empty, "");
            return 0;
        }

        /// <summary>Builds the project, opens and drives the dialog; returns the project.</summary>
        public static Project Run(string url)
        {
            Project project = ((ProjectManager)SystemInstances.Engine.Projects).CreateProject("Demo");
            var objects = (ObjectManager)SystemInstances.ObjectMgr;
            Guid device = Guid.NewGuid(), application = Guid.NewGuid();
            // Builds the tree Device → Application → OPCUA_Client. The device sits at the top with
            // parent Guid.Empty, and each later object names the one before it as its parent.
            objects.AddObject(project.Handle, Guid.Empty, device, new DeviceObject("4096", "0000 0001", "1.0.0.0"), "Device", -1);
            objects.AddObject(project.Handle, device, application, new ApplicationObject(), "Application", -1);
            project.ActiveApplication = application;
            var opcUa = new OpcUaObject { Name = "OPCUA_Client" };
            objects.AddObject(project.Handle, application, Guid.NewGuid(), opcUa, opcUa.Name, -1);

            foreach (Guid guid in EditorFactories)
            {
                var factory = ComponentManager.Singleton.CreateInstance<IModelessEditorViewFactory>(guid);
                Console.WriteLine(factory.Name + " accepts " + opcUa.GetType().Name + ": " + factory.AcceptsObjectType(opcUa.GetType(), new Type[0]));
            }

            // The dialog's opener names the generated objects after the OPC UA object.
            Common.ObjName = opcUa.Name;
            var dialog = new SelectedVariable();
            // Drive starts once the form is first shown. Application.Run installs a Windows Forms
            // synchronization context, so every await in Drive resumes on the UI thread and Drive
            // may touch the controls directly.
            dialog.Shown += async (sender, e) => await Drive(dialog, url);
            Application.Run(dialog);
            // Application.Run returns once the dialog closes. When Drive gives up at its deadline
            // it closes the form without setting OK, so the run ends in this exception.
            if (dialog.DialogResult != DialogResult.OK)
                throw new InvalidOperationException("The dialog did not finish.");
            return project;
        }

        static async Task Drive(Form dialog, string url)
        {
            DateTime deadline = DateTime.Now.AddSeconds(60);
            Find<ComboBox>(dialog, "comboBox1").Text = url;
            Find<Button>(dialog, "button1").PerformClick();
            Button finish;
            // button1 connects, and the button captioned 完成 shows up in panel2 only later, so this
            // polls every 100 ms. Past the 60-second deadline it closes the dialog and returns,
            // which makes Run throw.
            while ((finish = Find<Panel>(dialog, "panel2").Controls.OfType<Button>().FirstOrDefault(b => b.Text == "完成")) == null)
            {
                if (DateTime.Now > deadline)
                {
                    dialog.Close();
                    return;
                }
                await Task.Delay(100);
            }
            // Leaves yields only childless nodes, so branches are never ticked, and both add
            // buttons act on the same ticked leaves.
            foreach (TreeNode leaf in Leaves(Find<TreeView>(dialog, "treeView").Nodes))
                leaf.Checked = true;
            Find<Button>(dialog, "button_AddRead").PerformClick();
            Find<Button>(dialog, "button_AddWrite").PerformClick();
            ListBox writes = Find<ListBox>(dialog, "listBox_Write");
            // Selects the last write entry for button_Del. An empty list gives index -1, which
            // clears the selection.
            writes.SelectedIndex = writes.Items.Count - 1;
            Find<Button>(dialog, "button_Del").PerformClick();
            finish.PerformClick();
            // The same deadline also bounds the wait for the finish click to close or hide the
            // dialog; if it is still shown at that point it is closed here.
            while (!dialog.IsDisposed && dialog.Visible && DateTime.Now < deadline)
                await Task.Delay(100);
            if (!dialog.IsDisposed && dialog.Visible)
                dialog.Close();
        }

        /// <summary>
        /// Searches all descendants. Single throws when no control, or more than one, has the name,
        /// and the cast throws when the control is not a T.
        /// </summary>
        static T Find<T>(Control parent, string name) where T : Control => (T)parent.Controls.Find(name, true).Single();

        /// <summary>
        /// Depth-first in tree order, yielding only nodes without children. For A with children B
        /// and C, where C holds D, it yields B then D.
        /// </summary>
        static IEnumerable<TreeNode> Leaves(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                if (node.Nodes.Count == 0)
                    yield return node;
                foreach (TreeNode leaf in Leaves(node.Nodes))
                    yield return leaf;
            }
        }

        /// <summary>
        /// Prints each object's name and type, indented two more spaces per level, then recurses
        /// into its children.
        /// </summary>
        static void Print(int project, Guid parent, string indent)
        {
            var objects = (ObjectManager)SystemInstances.ObjectMgr;
            foreach (Guid guid in objects.GetChildren(project, parent))
            {
                var meta = objects.GetObjectToRead(project, guid);
                Console.WriteLine(indent + meta.Name + " (" + meta.Object.GetType().Name + ")");
                if (meta.Object is GvlObject gvl)
                    Console.WriteLine(((TextVarDeclObject)gvl.EmbeddedObjects[0]).TextDocument.Text);
                if (meta.Object is PouObject pou)
                    Console.WriteLine(((STImplementationObject)pou.Implementation).TextDocument.Text);
                if (meta.Object is TaskObject task)
                    Console.WriteLine(indent + "  calls " + string.Join(", ", task.PouCalls));
                // Host parameters print only for devices below the top level, so the Device that
                // Run adds at the root shows just its name and type.
                if (meta.Object is DeviceObject deviceObject && parent != Guid.Empty)
                    foreach (Connector connector in deviceObject.Connectors)
                        foreach (Parameter parameter in connector.HostParameterSet)
                            Console.WriteLine(indent + "  " + parameter.Id + " " + parameter.Name.Default + " " + parameter.ParamType + " = " + parameter.Value + " " + string.Join(",", (IEnumerable<string>)parameter.VariableMappings));
                Print(project, guid, indent + "  ");
            }
        }
    }
}
