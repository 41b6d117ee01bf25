/*
 * Drives an OPC UA import dialog. It connects to the server address the user typed, browses the
 * server's Objects folder into a checkable tree, and turns checked leaf nodes into read or write
 * variable models. Those models go to Common, which builds the device, global variables and
 * program. GetVariable connects, then on a worker task AddRoot and AddNodeAsync fill
 * CheckTreeModel. AddReadVariable and AddWriteVariable walk that tree with TraverseNodes and add
 * to the shared Common.nodeModels list, DeleteVariable removes from it, and Finish consumes it and
 * clears it. Worker tasks post UI changes through the view's Dispatcher.Invoke, and the add
 * commands need the session and tree that GetVariable builds.
 */
using _3S.CoDeSys.Core.Objects;
using Microsoft.Win32;
using Opc.Ua;
using Opc.Ua.Client;
using melmenex.ide.opcuaeditor.Commons;
using melmenex.ide.opcuaeditor.Forms;
using melmenex.ide.opcuaeditor.Model;
using melmenex.ide.opcuaeditor.NodeBrower;
using Melmenex.Ide.Utilities.Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace melmenex.ide.opcuaeditor.ViewModel
{
    /// <summary>
    /// View model bound by the settings view. Its string Visibility properties hold "Visible" or
    /// "Collapsed", which switch panels, and its command handlers run the connect, browse, select
    /// and map steps.
    /// </summary>
    public class OpcUaSettingViewModel : ViewModelBase
    {
        /// <summary>
        /// Host view, used for its online watch in InitStatus and for the Dispatcher of its inner
        /// settings view when worker tasks update bound state.
        /// </summary>
        private OpcUaSettingWpfView _opcUaSettingWpfView;
        private bool _isStartAnimation;
        public bool IsStartAnimation
        {
            get => _isStartAnimation;
            set => SetProperty(ref _isStartAnimation, value);
        }
        /// <summary>
        /// Helper built anew from client.m_session by each add command; TraverseNodes uses it to
        /// check node id types, access levels and whether a node is a variable.
        /// </summary>
        Brower BrowerNode;

        /// <summary>
        /// Never changed here, so every CJK character in a path becomes "ZH1" in the IEC name.
        /// </summary>
        int chineseReplacementNumber = 1;

        /// <summary>
        /// Holds only HierarchicalReferences, so each browse sends one description and follows
        /// hierarchical references and their subtypes.
        /// </summary>
        NodeId[] m_referenceTypeIds = new NodeId[] { ReferenceTypeIds.HierarchicalReferences };

        /// <summary>
        /// Session returned by client.Connect in GetVariable; TraverseNodes reads nodes through it
        /// and Finish closes it.
        /// </summary>
        Session m_session;

        Client client = new Client();

        /// <summary>
        /// Shared browse request buffer. Each browse clears and refills it, which works because a
        /// caller has already received its references before a recursive call refills the buffer.
        /// </summary>
        BrowseDescriptionCollection nodesToBrowse = new BrowseDescriptionCollection();

        /// <summary>
        /// Reused by TraverseNodes for the Tag of the leaf it is currently reading.
        /// </summary>
        ReferenceDescription reference = new ReferenceDescription();

        public ObservableCollection<CheckTreeModel> AllChildrenView { get; set; } = new ObservableCollection<CheckTreeModel>();

        /// <summary>
        /// Used only for the wording of the progress message once a variable list grows past this
        /// count.
        /// </summary>
        int limitOfVariables = 1000;

        /// <summary>
        /// TraverseNodes appends a description here for nodes with an unsupported id type or
        /// write-only access; the node is still processed afterwards.
        /// </summary>
        List<ServerErrorNodeDescription> serverErrorNodeDescriptions = new List<ServerErrorNodeDescription>();

        List<Task> tasks = new List<Task>();
        /// <summary>
        /// Suffix appended to the progress label when a list grows past limitOfVariables.
        /// </summary>
        string Nodenumbertag;

        /// <summary>
        /// Model TraverseNodes is currently building; it is replaced for each leaf and added to
        /// Common.nodeModels only when it passes every check.
        /// </summary>
        private NodeModel nodeModel;
        private ObservableCollection<CheckTreeModel> checkTreeModel = new ObservableCollection<CheckTreeModel>();
        public ObservableCollection<CheckTreeModel> CheckTreeModel
        {
            get => checkTreeModel;
            set => SetProperty(ref checkTreeModel, value);
        }
        private ObservableCollection<string> serverUrlList;
        public ObservableCollection<string> ServerUrlList
        {
            get => serverUrlList;
            set => SetProperty(ref serverUrlList, value);
        }
        private ObservableCollection<string> readVariableList = new ObservableCollection<string>();
        public ObservableCollection<string> ReadVariableList
        {
            get => readVariableList;
            set => SetProperty(ref readVariableList, value);
        }
        private ObservableCollection<string> selectReadVariableList = new ObservableCollection<string>();
        public ObservableCollection<string> SelectReadVariableList
        {
            get => selectReadVariableList;
            set => SetProperty(ref selectReadVariableList, value);
        }
        private ObservableCollection<string> writeVariableList = new ObservableCollection<string>();
        public ObservableCollection<string> WriteVariableList
        {
            get => writeVariableList;
            set => SetProperty(ref writeVariableList, value);
        }
        private ObservableCollection<string> selectWriteVariableList = new ObservableCollection<string>();
        public ObservableCollection<string> SelectWriteVariableList
        {
            get => selectWriteVariableList;
            set => SetProperty(ref selectWriteVariableList, value);
        }
        private string serverUrlText;
        public string ServerUrlText
        {
            get => serverUrlText;
            set => SetProperty(ref serverUrlText, value);
        }
        private string progressLabel;
        public string ProgressLabel
        {
            get => progressLabel;
            set => SetProperty(ref progressLabel, value);
        }
        private string dataGridVisibility;
        public string DataGridVisibility
        {
            get => dataGridVisibility;
            set => SetProperty(ref dataGridVisibility, value);
        }
        private string finishGridVisibility;
        public string FinishGridVisibility
        {
            get => finishGridVisibility;
            set => SetProperty(ref finishGridVisibility, value);
        }
        private string getDataGridVisibility;
        public string GetDataGridVisibility
        {
            get => getDataGridVisibility;
            set => SetProperty(ref getDataGridVisibility, value);
        }
        /// <summary>
        /// Manual mapping is the default. Finish refuses to run when neither option is checked and
        /// runs the GVL, POU and task generation only for automatic mapping.
        /// </summary>
        private bool manualMappingIsChecked = true;
        public bool ManualMappingIsChecked
        {
            get => manualMappingIsChecked;
            set
            {
                SetProperty(ref manualMappingIsChecked, value);
            }
        }

        private bool automaticMappingIsChecked;
        public bool AutomaticMappingIsChecked
        {
            get => automaticMappingIsChecked;
            set
            {
                SetProperty(ref automaticMappingIsChecked, value);
            }
        }
        private bool serverUrlIsEnabled;
        public bool ServerUrlIsEnabled
        {
            get => serverUrlIsEnabled;
            set => SetProperty(ref serverUrlIsEnabled, value);
        }
        private string lab_ServerStateContent;
        public string Lab_ServerStateContent
        {
            get => lab_ServerStateContent;
            set => SetProperty(ref lab_ServerStateContent, value);
        }
        private string lab_ServerStateForeground;
        public string Lab_ServerStateForeground
        {
            get => lab_ServerStateForeground;
            set => SetProperty(ref lab_ServerStateForeground, value);
        }
        private bool deleteButtonIsEnabled;
        public bool DeleteButtonIsEnabled
        {
            get => deleteButtonIsEnabled;
            set => SetProperty(ref deleteButtonIsEnabled, value);
        }
        private bool addWriteButtonIsEnabled;
        public bool AddWriteButtonIsEnabled
        {
            get => addWriteButtonIsEnabled;
            set => SetProperty(ref addWriteButtonIsEnabled, value);
        }
        private bool addReadButtonIsEnabled;
        public bool AddReadButtonIsEnabled
        {
            get => addReadButtonIsEnabled;
            set => SetProperty(ref addReadButtonIsEnabled, value);
        }
        private string ballLoadingVisibility;
        public string BallLoadingVisibility
        {
            get => ballLoadingVisibility;
            set => SetProperty(ref ballLoadingVisibility, value);
        }

        /// <summary>
        /// InitControl writes into ServerUrlList, so InitData must fill that list first; InitStatus
        /// then sets the status label from the shared state.
        /// </summary>
        public OpcUaSettingViewModel(OpcUaSettingWpfView opcUaSettingWpfView)
        {
            _opcUaSettingWpfView = opcUaSettingWpfView;
            InitData();
            InitControl();
            InitStatus();
            GetVariableCommand = new RelayCommand(GetVariable);
            AddReadVariableCommand = new RelayCommand(AddReadVariable);
            AddWriteVariableCommand = new RelayCommand(AddWriteVariable);
            DeleteVariableCommand = new RelayCommand(DeleteVariable);
            FinishCommand = new RelayCommand(Finish);
            CancelCommand = new RelayCommand(Cancel);
        }
        /// <summary>
        /// Address prefixes offered in the URL box. InitControl may overwrite the first entry.
        /// </summary>
        public void InitData()
        {
            ServerUrlList = new ObservableCollection<string>();
            ServerUrlList.Add("opc.tcp://");
            ServerUrlList.Add("https://");
            ServerUrlList.Add("http://");
        }
        /// <summary>
        /// Common.isInit is set by a finished mapping. After that the URL box is locked and the
        /// address panel is hidden, so the dialog shows a completed import instead of a new
        /// connect.
        /// </summary>
        private void InitControl()
        {
            if (Common.isInit)
            {
                ServerUrlIsEnabled = false;
                ServerUrlList[0] = Common.serverUrl;

                DataGridVisibility = "Collapsed";
                GetDataGridVisibility = "Collapsed";
                FinishGridVisibility = "Collapsed";
            }
            else
            {
                ServerUrlIsEnabled = true;
                DataGridVisibility = "Collapsed";
                FinishGridVisibility = "Collapsed";
            }
        }
        /// <summary>
        /// Sets the status label from the shared Common.ServerStatus, then follows the view's
        /// online watch so later changes update the label.
        /// </summary>
        private void InitStatus()
        {
            if (Common.ServerStatus)
            {
                Lab_ServerStateForeground = "Green";
                Lab_ServerStateContent = "服务器连接成功";
            }
            else
            {
                Lab_ServerStateForeground = "Red";
                Lab_ServerStateContent = "服务器连接失败";
            }
            // The view may return no watch; the label then stays as set above.
            var watch = _opcUaSettingWpfView.GetOnlineToRead();
            if (watch != null)
            {
                //订阅事件，防止重复订阅
                watch.Changed -= Watch_Changed;
                watch.Changed += Watch_Changed;
            }
        }
        /// <summary>
        /// Only Active readings are used. A value of 1 means connected and any other number means
        /// failed, and the result is also written back to Common.ServerStatus for the next
        /// InitStatus.
        /// </summary>
        private void Watch_Changed(_3S.CoDeSys.Core.Online.IOnlineVarRef varRef)
        {
            if (varRef.State != _3S.CoDeSys.Core.Online.VarRefState.Active)
            {
                return;
            }
            if (int.Parse(varRef.Value.ToString()) == 1)
            {
                Lab_ServerStateForeground = "Green";
                Lab_ServerStateContent = "服务器连接成功";
                Common.ServerStatus = true;
            }
            else
            {
                Lab_ServerStateForeground = "Red";
                Lab_ServerStateContent = "服务器连接失败";
                Common.ServerStatus = false;
            }
        }

        public ICommand GetVariableCommand { get; }
        /// <summary>
        /// Connects synchronously, then builds the tree on a worker task so the UI stays responsive
        /// while the label reports progress.
        /// </summary>
        private void GetVariable(object parameter)
        {
            try
            {
                // Wait blocks the caller until Connect returns. A failed connect is rethrown here
                // as an AggregateException and reaches the catch below.
                Task.Run(() =>
                {
                    m_session = client.Connect(ServerUrlText).GetAwaiter().GetResult();
                }).Wait();


                // This task is not awaited, so an exception inside it does not reach the catch
                // below.
                Task.Run(() =>
                {
                    _opcUaSettingWpfView._opcUaSettingView.Dispatcher.Invoke(new Action(delegate
                    {
                        DataGridVisibility = "Visible";
                        BallLoadingVisibility = "Visible";
                        IsStartAnimation = true;
                        GetDataGridVisibility = "Collapsed";
                    }));
                    // AddRoot has no await inside, so it runs to the end on this worker thread
                    // before the next Invoke.
                    AddRoot();

                    // After the tree is loaded, the settings view passed as the command parameter
                    // asks its host to refresh its content.
                    _opcUaSettingWpfView._opcUaSettingView.Dispatcher.Invoke(new Action(delegate
                    {
                        if (parameter is OpcUaSettingView sett)
                        {
                            sett._opcUaSettingWpfView.UpdateContent();
                        }
                    }));
                });
            }
            catch (Exception e)
            {
                // Any connect failure, including a timeout, produces this one message.
                _3S.CoDeSys.Core.SystemInstances.Engine.MessageService.Error("连接服务器失败,没有找到服务器:(连接超时)");
            }

        }

        /// <summary>
        /// Browses the Objects folder, sorts the top-level references by display name, and builds
        /// each subtree before adding its root to the bound collection. Any exception ends the load
        /// silently, leaving the loading state in place.
        /// </summary>
        private async void AddRoot()
        {
            try
            {
                // One dictionary shared across all top-level subtrees. A node already loaded under
                // an earlier root is skipped under a later one: if roots A and B both reference
                // node N, N appears only under A.
                SortedDictionary<ExpandedNodeId, CheckTreeModel> processedNodes = new SortedDictionary<ExpandedNodeId, CheckTreeModel>();
                nodesToBrowse.Clear();
                for (int ii = 0; ii < m_referenceTypeIds.Length; ii++)
                {
                    var nodeToBrowse1 = new BrowseDescription();
                    nodeToBrowse1.NodeId = ObjectIds.ObjectsFolder;
                    nodeToBrowse1.BrowseDirection = BrowseDirection.Forward;
                    nodeToBrowse1.ReferenceTypeId = m_referenceTypeIds[ii];
                    nodeToBrowse1.IncludeSubtypes = true;
                    nodeToBrowse1.NodeClassMask = 0;
                    nodeToBrowse1.ResultMask = (uint)BrowseResultMask.All;
                    // nodesToBrowse is a shared field, cleared above as AddNodeAsync clears it
                    // before each browse.
                    nodesToBrowse.Add(nodeToBrowse1);
                }

                // Result of browsing ObjectsFolder with hierarchical references; it becomes the
                // top level of the tree.
                var references = client.BrowsesVar(nodesToBrowse);

                // 对引用描述进行排序
                List<ReferenceDescription> sortedReferences = new List<ReferenceDescription>(references);
                // Ordinal rules are not used; string.Compare sorts by the current culture, and a
                // null Text sorts first.
                sortedReferences.Sort((refDesc1, refDesc2) => string.Compare(refDesc1.DisplayName.Text, refDesc2.DisplayName.Text));

                references.Clear();
                foreach (var r in sortedReferences)
                {
                    references.Add(r);
                }

                // Top-level nodes get no Tag, so TraverseNodes can turn only nodes below this
                // level into variables.
                foreach (var r in references)
                {
                    // Each root starts its own progress count at zero.
                    int counter = 0;
                    CheckTreeModel child = new CheckTreeModel
                    {
                        NodeName = r.DisplayName.Text
                    };
                    // The call runs synchronously because AddNodeAsync has no await, so the whole
                    // subtree is built before the root is added.
                    AddNodeAsync(child, r, counter, processedNodes);
                    // Adding a root to the bound collection must happen on the UI thread; the root
                    // is added with its children already in place.
                    _opcUaSettingWpfView._opcUaSettingView.Dispatcher.Invoke(new Action(delegate
                    {
                        CheckTreeModel.Add(child);
                    }));
                }
                // Re-enables the add and delete buttons and shows the finish panel once every root
                // is loaded.
                _opcUaSettingWpfView._opcUaSettingView.Dispatcher.Invoke(new Action(delegate
                {
                    AddWriteButtonIsEnabled = true;
                    DeleteButtonIsEnabled = true;
                    AddReadButtonIsEnabled = true;
                    IsStartAnimation = false;
                    ProgressLabel = "节点加载完成";
                    FinishGridVisibility = "Visible";
                    BallLoadingVisibility = "Collapsed";
                }));
            }
            catch (Exception)
            { 
            }
           
        }

        private void AddNode(CheckTreeModel treeNode, ReferenceDescription referenceDescription)
        {
            try
            {
                if (referenceDescription != null)
                {
                    nodesToBrowse.Clear();
                    SortedDictionary<ExpandedNodeId, CheckTreeModel> processedNodes = new SortedDictionary<ExpandedNodeId, CheckTreeModel>();
                    for (int i = 0; i < m_referenceTypeIds.Length; i++)
                    {
                        var nodeToBrowse = new BrowseDescription();
                        nodeToBrowse.BrowseDirection = BrowseDirection.Forward;
                        nodeToBrowse.ReferenceTypeId = m_referenceTypeIds[i];
                        nodeToBrowse.IncludeSubtypes = true;
                        nodeToBrowse.NodeClassMask = 0;
                        nodeToBrowse.ResultMask = (uint)BrowseResultMask.All;
                        if (referenceDescription != null)
                        {
                            nodeToBrowse.NodeId = (NodeId)referenceDescription.NodeId;
                        }
                        else
                        {
                            return;
                        }
                        nodesToBrowse.Add(nodeToBrowse);
                    }

                    var references = client.BrowsesVar(nodesToBrowse);
                    referenceDescription = null;

                    // 对引用描述进行排序
                    List<ReferenceDescription> sortedReferences = new List<ReferenceDescription>(references);
                    sortedReferences.Sort((refDesc1, refDesc2) => string.Compare(refDesc1.DisplayName.Text, refDesc2.DisplayName.Text));
                    references.Clear();
                    foreach (var r in sortedReferences)
                    {
                        references.Add(r);
                    }

                    foreach (var r in references)
                    {
                        if (!r.NodeId.IsAbsolute && !processedNodes.ContainsKey(r.NodeId))
                        {
                            CheckTreeModel child = new CheckTreeModel
                            {
                                NodeName = r.DisplayName.Text,
                                Tag = r,
                                Parent = treeNode
                            };

                            treeNode.ChildrenNode.Add(child);
                            AddNode(child, r);
                        }
                    }

                }
            }
            catch (Exception e)
            {

            }

            
        }

        /// <summary>
        /// Recursively browses the node behind referenceDescription and attaches each new child
        /// under treeNode. The counter is passed by value, so increments made in deeper calls never
        /// return to the caller. For example, a parent's tenth new child triggers a label update at
        /// that level, whatever its descendants counted. The method has no await, so it runs
        /// synchronously and catches and drops every exception, leaving a partial subtree.
        /// </summary>
        private async Task AddNodeAsync(CheckTreeModel treeNode, ReferenceDescription referenceDescription, int counter, SortedDictionary<ExpandedNodeId, CheckTreeModel> processedNodes)
        {
            try
            {
                if (referenceDescription != null)
                {
                    // Refilled for this node; a deeper call refills it only after this call's
                    // browse has already returned.
                    nodesToBrowse.Clear();
                    for (int i = 0; i < m_referenceTypeIds.Length; i++)
                    {
                        var nodeToBrowse = new BrowseDescription();
                        nodeToBrowse.BrowseDirection = BrowseDirection.Forward;
                        nodeToBrowse.ReferenceTypeId = m_referenceTypeIds[i];
                        nodeToBrowse.IncludeSubtypes = true;
                        nodeToBrowse.NodeClassMask = 0;
                        nodeToBrowse.ResultMask = (uint)BrowseResultMask.All;
                        if (referenceDescription != null)
                        {
                            nodeToBrowse.NodeId = (NodeId)referenceDescription.NodeId;
                        }
                        else
                        {
                            return;
                        }
                        nodesToBrowse.Add(nodeToBrowse);
                    }

                    // Children are sorted by display name so the tree shows siblings in name
                    // order.
                    var references = client.BrowsesVar(nodesToBrowse);
                    referenceDescription = null;

                    // 对引用描述进行排序
                    List<ReferenceDescription> sortedReferences = new List<ReferenceDescription>(references);
                    sortedReferences.Sort((refDesc1, refDesc2) => string.Compare(refDesc1.DisplayName.Text, refDesc2.DisplayName.Text));
                    references.Clear();
                    foreach (var r in sortedReferences)
                    {
                        references.Add(r);
                    }

                    foreach (var r in references)
                    {
                        // processedNodes holds every node loaded so far in this tree, so a
                        // reference back to one of them is not followed again.
                        if (!r.NodeId.IsAbsolute && !processedNodes.ContainsKey(r.NodeId))
                        {
                            // The reference is kept in Tag, where TraverseNodes later reads it to
                            // find the node to read.
                            CheckTreeModel child = new CheckTreeModel
                            {
                                NodeName = r.DisplayName.Text,
                                Tag = r,
                                Parent = treeNode
                            };

                            treeNode.ChildrenNode.Add(child);
                            // The node is recorded before recursing, so a cycle back to it is not
                            // followed again.
                            processedNodes.Add(r.NodeId, child);

                            // The label is updated every tenth child counted at this level, which
                            // limits dispatcher calls on large servers.
                            counter++;
                            if (counter % 10==0)
                            {
                                _opcUaSettingWpfView._opcUaSettingView.Dispatcher.Invoke(new Action(delegate
                                {
                                    ProgressLabel = $"正在加载节点：{child.NodeName}";
                                }));
                            }

                            // Descends depth-first into the new child before moving on to its next
                            // sibling.
                            AddNodeAsync(child, r, counter, processedNodes);
                        }
                    }

                }
            }
            catch (Exception e)
            {

            }


        }

        /// <summary>
        /// Keeps repeated letters and digits but turns each run of '_' into one. For example
        /// "ab__cc___d" becomes "ab_cc_d". Null or empty input is returned as is.
        /// </summary>
        private static string RemoveConsecutiveDuplicates(string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return str;
            }

            string result = str[0].ToString();
            for (int i = 1; i < str.Length; i++)
            {
                // A character that differs from the one before it is always kept.
                if (str[i] != str[i - 1])
                {
                    result += str[i].ToString();
                }
                else if (str[i] != '_')
                {
                    result += str[i].ToString();
                }
            }

            return result;
        }
        /// <summary>
        /// Replaces each character in the range U+4E00–U+9FA5 with the replacement. With "ZH1", two
        /// such characters followed by "A" give "ZH1ZH1A".
        /// </summary>
        static string ReplaceChinese(string input, string replacement)
        {
            Regex regex = new Regex("[\\u4e00-\\u9fa5]");
            return regex.Replace(input, match => replacement);
        }
        /// <summary>
        /// Depth-first walk of the tree. Only checked leaves with a ReferenceDescription Tag become
        /// NodeModels, and each must pass these steps in order: read, variable check, a non-empty
        /// type definition, a built-in type mapping, a new IECName, and, for write, an access level
        /// that is not exactly CurrentRead. A leaf that fails any step is skipped without a
        /// message.
        /// </summary>
        private void TraverseNodes(ObservableCollection<CheckTreeModel> nodes, ReadWriteType readWriteType)
        {
            foreach (CheckTreeModel node in nodes)
            {
                // A checked node that still has children is not itself a variable. It is only
                // descended into, at the bottom of the loop.
                if ((node.NodeChecked.HasValue && node.NodeChecked == true) && node.ChildrenNode.Count == 0)
                {
                    reference = node.Tag as ReferenceDescription;
                    if (reference != null)
                    {
                        try
                        {
                            // The ExpandedNodeId from the browse is turned into a local NodeId
                            // through the session's namespace table before the read.
                            Node node1 = m_session.ReadNode(ExpandedNodeId.ToNodeId(reference.NodeId, m_session.NamespaceUris));
                            string NodeName = node1.DisplayName.Text;
                            BrowerNode.GetAccessLevel(node1);
                            // get the namespace index.
                            string namespaceUri = m_session.NamespaceUris.GetString(node1.NodeId.NamespaceIndex);

                            // Node id rebuilt with its namespace URI so its IdType can be checked.
                            var nodeId = new Opc.Ua.ExpandedNodeId(node1.NodeId, namespaceUri);

                            if (!BrowerNode.IsSupportedNodeIdType(nodeId.IdType))
                            {
                                serverErrorNodeDescriptions.Add(new ServerErrorNodeDescription { Description = $"Unsupported node id type '{nodeId.IdType}'" });
                            }

                            // A write-only node is logged in the list and is then still tested as
                            // a variable below.
                            if (BrowerNode.GetAccessLevel(node1) == Brower.BrowseAccess.Write)
                            {
                                serverErrorNodeDescriptions.Add(new ServerErrorNodeDescription { Description = $"Cannot handle write only variable {node1.DisplayName}." });
                            }

                            // IsVariable supplies the type definition and type text that decide
                            // the IEC type below.
                            if (BrowerNode.IsVariable(m_session, node1, out var valuerank, out var arraydimensions, out var typeDefinitionId, out var TextType))
                            {
                                nodeModel = new NodeModel();
                                nodeModel.NodeIDName = node1.NodeId.ToString();  //节点ID名
                                // Second read, as a VariableNode, to get the raw AccessLevel byte,
                                // which is cast to AccessLevelType.
                                var variableNode = m_session.ReadNode((NodeId)reference.NodeId.ToString()) as Opc.Ua.VariableNode;
                                nodeModel.AccessLevelType = (AccessLevelType)variableNode.AccessLevel;
                                nodeModel.NodeName = NodeName;        //节点名  
                                // The suffix keeps both kinds apart, so one leaf can exist once as
                                // "…T_R" and once as "…T_W".
                                if (readWriteType == ReadWriteType.ReadVar)
                                {
                                    // The IEC name is built from the tree path. Each CJK character
                                    // first becomes "ZH" plus chineseReplacementNumber, then characters other
                                    // than ASCII letters, digits and whitespace become '_', spaces
                                    // are dropped and runs of '_' shrink to one. Example:
                                    // "Objects/My Dev..Temp" gives "Objects_MyDev_Temp", and then
                                    // "Objects_MyDev_TempT_R".
                                    nodeModel.IECName = RemoveConsecutiveDuplicates(Regex.Replace(ReplaceChinese(node.FullPath, "ZH" + chineseReplacementNumber.ToString()), @"[^a-zA-Z0-9\s]", "_").Replace(" ", "")) + "T_R";
                                }
                                else
                                {
                                    nodeModel.IECName = RemoveConsecutiveDuplicates(Regex.Replace(ReplaceChinese(node.FullPath, "ZH" + chineseReplacementNumber.ToString()), @"[^a-zA-Z0-9\s]", "_").Replace(" ", "")) + "T_W";
                                }
                                nodeModel.NodeType = TextType;        //节点类型
                                nodeModel.readWriteType = readWriteType;
                                // With no type definition the type cannot be mapped, so the node
                                // is skipped.
                                if (typeDefinitionId.Count() == 0)
                                {
                                    continue;
                                }
                                // Null means the OPC UA type has no built-in IEC counterpart, and
                                // the node is skipped.
                                var nodeTypeInfo = MappingHelper.TryMapBuiltInType(typeDefinitionId);

                                if (nodeTypeInfo == null)
                                {
                                    continue;
                                }

                                // The mapped name "DateAndTime" is rewritten to the spelling used
                                // for the IEC declaration. Every other mapped type is used as it
                                // is.
                                if (MappingHelper.TryMapBuiltInType(typeDefinitionId).ToString() == "DateAndTime")
                                {
                                    nodeModel.IECType = "DATE_AND_TIME";
                                }
                                else
                                {
                                    nodeModel.IECType = MappingHelper.TryMapBuiltInType(typeDefinitionId).ToString();
                                }
                                // IEC names must be unique in the shared list. The first model
                                // wins, so adding the same leaf again adds nothing, and leaves
                                // whose paths differ only in symbols collide: full paths "A.B" and
                                // "A-B" both give "A_BT_R".
                                if (!Common.nodeModels.Any(v => v.IECName == nodeModel.IECName))
                                {
                                    // This reduces to the access level being exactly CurrentRead.
                                    // Such read-only nodes are skipped as write variables only.
                                    if (readWriteType == ReadWriteType.WriteVar && nodeModel.AccessLevelType == AccessLevelType.CurrentRead && nodeModel.AccessLevelType != AccessLevelType.CurrentWrite)
                                    {
                                        continue;
                                    }

                                    Common.nodeModels.Add(nodeModel);
                                }
                            }

                        }
                        catch (ServiceResultException e)
                        {

                        }
                    }
                }
                
                // Recursion happens for every node with children, checked or not, so checked
                // leaves under unchecked parents are still found.
                if (node.ChildrenNode.Count > 0)
                    TraverseNodes(node.ChildrenNode, readWriteType);
            }
        }


        public ICommand AddReadVariableCommand { get; }
        /// <summary>
        /// Disables the buttons while working, walks the tree off the UI thread, and then rebuilds
        /// ReadVariableList from every read model in the shared list, including ones added by
        /// earlier runs.
        /// </summary>
        private void AddReadVariable(object parameter)
        {
            AddWriteButtonIsEnabled = false;
            DeleteButtonIsEnabled = false;
            AddReadButtonIsEnabled = false;
            IsStartAnimation = true;
            ProgressLabel = "读变量加载中";
            // Built from client.m_session, the session that client.Connect opened in GetVariable.
            BrowerNode = new Brower(client.m_session);
            Task.Run(() =>
            {
                TraverseNodes(CheckTreeModel, ReadWriteType.ReadVar);

                _opcUaSettingWpfView._opcUaSettingView.Dispatcher.Invoke(new Action(delegate
                {
                    ReadVariableList.Clear();
                    foreach (var item in Common.nodeModels)
                    {
                        if (item.readWriteType == ReadWriteType.ReadVar)
                        {
                            ReadVariableList.Add(item.IECName);

                        }
                        // The list is not cut. Once it passes limitOfVariables, only the label
                        // text changes.
                        if (ReadVariableList.Count() > limitOfVariables)
                        {
                            Nodenumbertag = ",读变量数量超过" + limitOfVariables + "，加载前" + limitOfVariables;
                        }
                    }
                    IsStartAnimation = false;
                    ProgressLabel = "读变量加载完成" + Nodenumbertag;
                    AddWriteButtonIsEnabled = true;
                    DeleteButtonIsEnabled = true;
                    AddReadButtonIsEnabled = true;

                }));
            });

        }
        public ICommand AddWriteVariableCommand { get; }
        /// <summary>
        /// Same flow as AddReadVariable, for write variables, with the T_W suffix.
        /// </summary>
        private void AddWriteVariable(object parameter)
        {
            // Cleared at the start so a suffix from an earlier run does not stay on the label.
            Nodenumbertag = null;
            AddWriteButtonIsEnabled = false;
            DeleteButtonIsEnabled = false;
            AddReadButtonIsEnabled = false;
            IsStartAnimation = true;
            ProgressLabel = "写变量加载中";
            BrowerNode = new Brower(client.m_session);
            Task.Run(() =>
            {
                TraverseNodes(CheckTreeModel, ReadWriteType.WriteVar);

                _opcUaSettingWpfView._opcUaSettingView.Dispatcher.Invoke(new Action(delegate
                {
                    WriteVariableList.Clear();
                    foreach (var item in Common.nodeModels)
                    {
                        if (item.readWriteType == ReadWriteType.WriteVar)
                        {
                            WriteVariableList.Add(item.IECName);

                        }
                        if (WriteVariableList.Count() > limitOfVariables)
                        {
                            Nodenumbertag = ",写变量数量超过" + limitOfVariables + "，加载前" + limitOfVariables;
                        }
                    }
                    IsStartAnimation = false;
                    ProgressLabel = "写变量加载完成" + Nodenumbertag;
                    AddWriteButtonIsEnabled = true;
                    DeleteButtonIsEnabled = true;
                    AddReadButtonIsEnabled = true;
                }));
            });

        }
        public ICommand DeleteVariableCommand { get; }
        /// <summary>
        /// Removes the selected names from the shared model list and from the shown lists. Read and
        /// write names differ in their suffix, so each removal affects one kind only.
        /// </summary>
        private void DeleteVariable(object parameter)
        {
            if (SelectReadVariableList.Count != 0)
            {
                // Works from the last selected index down to the first.
                for (int i = SelectReadVariableList.Count - 1; i >= 0; i--)
                {
                    //删除所有符合要求的对象
                    Common.nodeModels.RemoveAll(v => v.IECName == SelectReadVariableList[i].ToString());
                    string removeItem = SelectReadVariableList[i];
                    // Removes the first matching entry from the list shown on screen.
                    ReadVariableList.Remove(removeItem);
                }
            }

            if (SelectWriteVariableList.Count != 0)
            {
                for (int j = SelectWriteVariableList.Count - 1; j >= 0; j--)
                {
                    //删除所有符合要求的对象
                    Common.nodeModels.RemoveAll(v => v.IECName == SelectWriteVariableList[j].ToString());
                    string removeItem = SelectWriteVariableList[j];
                    WriteVariableList.Remove(removeItem);
                }
            }
        }
        public ICommand FinishCommand { get; }
        /// <summary>
        /// Builds the project objects from Common.nodeModels. The device is always created, and the
        /// GVL, POU and task only for automatic mapping. Parameters are then added on a worker
        /// task, after which the shared state is reset and the session is closed.
        /// </summary>
        private void Finish(object parameter)
        {
            IsStartAnimation = true;
            ProgressLabel = "变量映射中";
            // Saved so InitControl can show this address once Common.isInit is set.
            Common.serverUrl = ServerUrlText;
            ServerUrlIsEnabled = false;
            if (!AutomaticMappingIsChecked && !ManualMappingIsChecked)
            {
                _3S.CoDeSys.Core.SystemInstances.Engine.MessageService.Error("请选择映射方式");
                return;
            }
            // Runs on the UI thread before the worker task starts, so the device exists when
            // AddParameter runs.
            Common.CreateDevice();//创建设备树
            //创建全局变量
            if (AutomaticMappingIsChecked)
            {

                // Order matters: the GVL is created before variables are added to it, and the POU
                // before the task that runs it.
                Common.CreateGVL();
                Common.AddGvl(Common.nodeModels);
                Common.CreatePOUObject();//通道映射生成PLC程序
                Common.CreateTask();//添加主任务
            }
            //添加到设备和程序中

            Task.Run(() =>
            {
                // The shared model list is read here before it is cleared two lines below.
                Common.AddParameter(Common.nodeModels, AutomaticMappingIsChecked, _opcUaSettingWpfView._opcUaSettingView);
                Common.iscreatobject = true;
                // Cleared once used, so the next import starts with an empty selection.
                Common.nodeModels.Clear();
                // A new view model built after this point locks the URL box and hides the address
                // panel, as InitControl shows.
                Common.isInit = true;
                _opcUaSettingWpfView._opcUaSettingView.Dispatcher.Invoke(new Action(delegate
                {
                    // Re-reads Common.ServerStatus and re-attaches the watch handler; the -= in
                    // InitStatus keeps one subscription.
                    InitStatus();
                    DataGridVisibility = "Collapsed";
                    FinishGridVisibility = "Collapsed";
                    if (parameter is OpcUaSettingView sett)
                    {
                        sett._opcUaSettingWpfView.UpdateContent();
                    }
                    IsStartAnimation = true;
                    ProgressLabel = "变量映射完成";
                }));

                // Closes the OPC UA session with a timeout of 1000 ms.
                m_session.Close(1000);
            });
        }
        public ICommand CancelCommand { get; }
        /// <summary>
        /// Returns to the address panel and discards the loaded tree and every pending variable
        /// model; the session and the shown variable lists are left as they are.
        /// </summary>
        private void Cancel(object parameter)
        {
            GetDataGridVisibility = "Visible";
            DataGridVisibility = "Collapsed";
            FinishGridVisibility = "Collapsed";
            CheckTreeModel?.Clear();
            Common.nodeModels.Clear();
        }
    }
}
