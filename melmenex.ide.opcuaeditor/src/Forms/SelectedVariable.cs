/*
 * Connects to an OPC UA server, browses its hierarchy from the Objects folder into the
 * VariableTable tree, and turns checked leaf variables into read or write NodeModel entries for
 * the IDE project. A session has to exist before the tree is loaded or read. button1_Click opens
 * it from the ConnectServer page. SelectedVariable_Load opens it instead when Common.isupdatavar
 * and Common.URL are already set. Common.nodeModels is the shared selection: the add buttons
 * append to it, Delete removes from it, and the Finish button hands it to the Common creation
 * steps, clears it and closes the session. Tree nodes below the roots carry their
 * ReferenceDescription in Tag, and TraverseNodes reads it back.
 */
using _3S.CoDeSys.Core;
using _3S.CoDeSys.DeviceObject;
using Opc.Ua;
using Opc.Ua.Client;
using melmenex.ide.opcuaeditor.Model;
using melmenex.ide.opcuaeditor.NodeBrower;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Browser = melmenex.ide.opcuaeditor.NodeBrower.Brower;
namespace melmenex.ide.opcuaeditor.Forms
{
    public partial class SelectedVariable : Form
    {
        #region 构造函数
        /// <summary>
        /// Shows the ConnectServer page in panel_Var first. button1_Click later swaps it for the
        /// VariableTable once the connection succeeds.
        /// </summary>
        public SelectedVariable()
        {
            InitializeComponent();
            // The FormClosed handler clears Common.isupdatavar, so the automatic loading in
            // SelectedVariable_Load applies to one opening only.
            FormClosed += MyForm_FormClosed;
            connectServer.Dock = DockStyle.Fill;
            panel_Var.Controls.Add(connectServer);
            // chineseReplacementNumber starts at 1, so after construction it is 2, and that is the
            // digit in the "ZH" replacement for Chinese characters.
            chineseReplacementNumber++;
            // Button_Finish is created in its field initializer and only placed on panel2 after
            // the tree has loaded.
            Button_Finish.Click += Button_FinishClick;
        }
        #endregion

        #region 按钮事件(获取服务端的节点)
        /// <summary>
        /// Connects first and returns on failure. It then loads the tree on a background task,
        /// because AddRoot sleeps and waits, which would freeze the window on the UI thread.
        /// </summary>
        private async void button1_Click(object sender, EventArgs e)
        {
            // The server address is whatever text is in the ConnectServer combo box.
            Common.URL = connectServer.comboBox1.Text;
            try
            {
                // A failed connect comes out of Wait as an exception. The catch below shows an
                // error and clears Common.isupdatavar.
                Task.Run(() => { m_session = client.Connect(Common.URL).Result; }).Wait(); // 连接Opc服务
            }
            catch (Exception)
            {
                SystemInstances.Engine.MessageService.Error("连接服务器失败,没有找到服务器:(连接超时)");
                Common.isupdatavar = false;
                return;
            }
            _ = Task.Run(() =>
            {
                // Control changes from the background task go through Invoke so they run on the UI
                // thread.
                panel_Var.Invoke(new MethodInvoker(() =>//显示变量查询页面
               {
                   pictureBox1.Visible = true;
                   loadlal.Visible = true;
                   button1.Visible = false;
                   panel_Var.Controls.Clear();
                   variableTable.Dock = DockStyle.Fill;
                   panel_Var.Controls.Add(variableTable);
               }));
                AddRoot();//加载节点

                // Blocks until every per-root branch task that AddRoot queued in tasks has
                // finished, so the Finish button appears only after the whole tree is built.
                Task.WaitAll(tasks.ToArray());
                //当加载节点完成后 修改显示界面

                panel2.Invoke(new MethodInvoker(() =>
                {
                    // The designer places the read and write lists at x 526 to 1083, beyond the
                    // initial 494-wide client area, so the form is widened to show them.
                    this.Size = new Size(1104, 599);
                    pictureBox1.Visible = false;
                    loadlal.Text = "";
                    loadlal.Visible = false;
                    panel2.Controls.Remove(button1);
                    Button_Finish.Text = "完成";
                    Button_Finish.Location = new Point(340, 20);
                    Button_Finish.Size = new Size(114, 29);
                    panel2.Controls.Add(Button_Finish);
                }));
            });
        }
        #endregion
        #region 添加读变量按钮
        /// <summary>
        /// Builds a Brower on the client's session for TraverseNodes and adds the checked leaves as
        /// read entries. The list box is then rebuilt from every read entry in Common.nodeModels,
        /// so entries from earlier clicks stay listed.
        /// </summary>
        private void button_AddRead_Click(object sender, EventArgs e)
        {
            TreeNodeCollection nodes = null;
            BrowerNode = new melmenex.ide.opcuaeditor.NodeBrower.Brower(client.m_session);
            nodes = variableTable.treeView.Nodes;
            TraverseNodes(nodes, ReadWriteType.ReadVar);
            listBox_Read.Items.Clear();
            foreach (NodeModel nodeModel in Common.nodeModels)
            {
                if (nodeModel.readWriteType == ReadWriteType.ReadVar)
                {
                    listBox_Read.Items.Add(nodeModel.IECName);
                }
            }
        }
        #endregion
        #region 添加写变量按钮
        /// <summary>
        /// Same flow as button_AddRead_Click, but the entries are marked WriteVar, named with a T_W
        /// suffix, and listed in listBox_Write.
        /// </summary>
        private void button_AddWrite_Click(object sender, EventArgs e)
        {
            TreeNodeCollection nodes = null;
            BrowerNode = new melmenex.ide.opcuaeditor.NodeBrower.Brower(client.m_session);
            nodes = variableTable.treeView.Nodes;
            TraverseNodes(nodes, ReadWriteType.WriteVar);
            listBox_Write.Items.Clear();
            foreach (NodeModel nodeModel in Common.nodeModels)
            {
                if (nodeModel.readWriteType == ReadWriteType.WriteVar)
                {
                    listBox_Write.Items.Add(nodeModel.IECName);
                }
            }
        }
        #endregion
        #region 删除按钮
        /// <summary>
        /// Removes entries by IECName from the shared list as well as from the list box. Read names
        /// end in T_R and write names in T_W, so a name matches entries of only one kind.
        /// </summary>
        private void button_Del_Click(object sender, EventArgs e)
        {
            if (listBox_Read.SelectedItem != null)
            {
                Common.nodeModels.RemoveAll(v => v.IECName == listBox_Read.SelectedItem.ToString());
                listBox_Read.Items.Remove(listBox_Read.SelectedItem);
            }
            if (listBox_Write.SelectedItem != null)
            {
                Common.nodeModels.RemoveAll(v => v.IECName == listBox_Write.SelectedItem.ToString());
                listBox_Write.Items.Remove(listBox_Write.SelectedItem);
            }
        }
        #endregion

        #region 完成按钮
        /// <summary>
        /// One task runs the project creation steps in order, then closes the session and ends the
        /// dialog with OK. A second task polls once a second to show progress.
        /// </summary>
        private async void Button_FinishClick(object sender, EventArgs e)
        {
            loadlal.Text = "请稍等，正在创建添加IEC变量";
            // The device's URL parameter takes the server that was browsed.
            Common.serverUrl = Common.URL;
            _ = Task.Run(() =>
            {
                // Order matters here: the device and GVL come first, then the variables and
                // parameters built from Common.nodeModels, then the POU and the task.
                Common.CreateDevice();
                Common.CreateGVL();
                Common.AddGvl(Common.nodeModels);
                Common.AddParameter(Common.nodeModels, true, null);
                Common.iscreatobject = true;
                Common.CreatePOUObject();
                Common.CreateTask();
                // The selection is emptied so the next opening of the dialog starts with no
                // entries.
                Common.nodeModels.Clear();
                // Closes the OPC UA session with a 10000 ms timeout before the dialog closes.
                m_session.Close(10000);
                panel2.Invoke(new MethodInvoker(() =>
                {
                    loadlal.Visible = false;
                    pictureBox1.Visible = false;
                    DialogResult = DialogResult.OK;
                    Close();
                }));
            });

            _ = Task.Run(() =>
              {
                  // Polls until Common.NodeReadstart minus 2000000 equals the number of entries,
                  // choosing the label text from those two values.
                  do
                  {
                      Thread.Sleep(1000);
                      panel2.Invoke(new MethodInvoker(() =>
                      {
                          if (Common.NodeReadstart == 0)
                          {
                              loadlal.Text = "请稍等，正在创建添加IEC变量";
                              return;
                          }
                          if (Common.NodeReadstart - 2000000 == Common.nodeModels.Count)
                          {
                              loadlal.Text = "请稍等，正在创建添加POU对象";
                              return;
                          }
                          if (Common.nodeModels.Count != 0)
                          {
                              // Integer percentage. With 40 entries and NodeReadstart at 2000010,
                              // the label shows (10 * 100) / 40 = 25%.
                              loadlal.Text = "请稍等，正在映射IEC变量 - - " + ((Common.NodeReadstart - 2000000) * 100 / Common.nodeModels.Count).ToString() + "%";

                          }
                      }));

                  }
                  while (Common.NodeReadstart - 2000000 != Common.nodeModels.Count);

              });
        }
        #endregion
        #region 添加节点
        /// <summary>
        /// Browses forward from ObjectsFolder once per reference type in m_referenceTypeIds.
        /// NodeClassMask 0 means all node classes. Each top-level result becomes a root tree node
        /// filled by its own task.
        /// </summary>
        private void AddRoot()
        {
            try
            {
                ReferenceDescriptionCollection referencedescriptions = null;
                for (int i = 0; i < m_referenceTypeIds.Length; i++)
                {
                    BrowseDescription nodeToBrowse1 = new BrowseDescription();
                    nodeToBrowse1.NodeId = ObjectIds.ObjectsFolder;
                    nodeToBrowse1.BrowseDirection = BrowseDirection.Forward;
                    nodeToBrowse1.ReferenceTypeId = m_referenceTypeIds[i];
                    nodeToBrowse1.IncludeSubtypes = true;
                    nodeToBrowse1.NodeClassMask = 0;
                    nodeToBrowse1.ResultMask = (uint)BrowseResultMask.All;
                    nodesToBrowse.Add(nodeToBrowse1);
                }
                referencedescriptions = client.BrowsesVar(nodesToBrowse);
                var sortedList = new List<ReferenceDescription>(referencedescriptions);
                // Children are shown in DisplayName order, using string.Compare on the display
                // text.
                sortedList.Sort((refDesc1, refDesc2) => string.Compare(refDesc1.DisplayName.Text, refDesc2.DisplayName.Text));
                referencedescriptions.Clear();

                foreach (var refDesc in sortedList)
                {
                    referencedescriptions.Add(refDesc);
                }



                foreach (var reference in referencedescriptions)
                {

                    // Each root branch gets its own SortedDictionary, so a node reachable from two
                    // roots appears under both.
                    Task task = Task.Run(() =>
                    {
                        TreeNode child = new TreeNode(reference.DisplayName.Text);
                        variableTable.Invoke(new MethodInvoker(() => { variableTable.treeView.Nodes.Add(child); }));

                        AddNode(child, reference, new SortedDictionary<ExpandedNodeId, TreeNode>());
                    }
                    );
                    // Tasks are collected so button1_Click can wait for all of them. The
                    // one-second sleep staggers the start of each branch's browsing.
                    tasks.Add(task);                  
                    Thread.Sleep(1000);
                }
                variableTable.Invoke(new MethodInvoker(() => { variableTable.treeView.Show(); }));
            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Depth-first recursive load of one branch. nodemaps holds every NodeId already added in
        /// this branch, which stops reference cycles from recursing forever.
        /// </summary>
        private void AddNode(TreeNode treeNode, ReferenceDescription referenceDescription, SortedDictionary<ExpandedNodeId, TreeNode> nodemaps)
        {
            try
            {
                if (referenceDescription != null)
                {
                    // Each root branch loads on its own task, so each call browses with its own list.
                    BrowseDescriptionCollection nodesToBrowse = new BrowseDescriptionCollection();
                    ReferenceDescriptionCollection referencedescriptions = null;
                    // Builds one browse request per reference type, each starting from the given
                    // node.
                    for (int i = 0; i < m_referenceTypeIds.Length; i++)
                    {
                        BrowseDescription nodeToBrowse1 = new BrowseDescription();
                        nodeToBrowse1.BrowseDirection = BrowseDirection.Forward;
                        nodeToBrowse1.ReferenceTypeId = m_referenceTypeIds[i];
                        nodeToBrowse1.IncludeSubtypes = true;
                        nodeToBrowse1.NodeClassMask = 0;
                        nodeToBrowse1.ResultMask = (uint)BrowseResultMask.All;
                        if (referenceDescription != null)
                        {
                            nodeToBrowse1.NodeId = (NodeId)referenceDescription.NodeId;
                        }
                        else
                        {
                            return;
                        }
                        nodesToBrowse.Add(nodeToBrowse1);
                    }
                    referencedescriptions = client.BrowsesVar(nodesToBrowse);
                    referenceDescription = null;
                    int numAttributesToRead = 0;
                    var sortedList = new List<ReferenceDescription>(referencedescriptions);
                    sortedList.Sort((refDesc1, refDesc2) => string.Compare(refDesc1.DisplayName.Text, refDesc2.DisplayName.Text));
                    referencedescriptions.Clear();

                    foreach (var refDesc in sortedList)
                    {
                        referencedescriptions.Add(refDesc);
                    }
                    foreach (ReferenceDescription reference in referencedescriptions)
                    {

                        // Absolute ExpandedNodeIds, which point to other servers, are not browsed,
                        // and a node already loaded in this root branch is not loaded again.
                        if (!reference.NodeId.IsAbsolute && !nodemaps.ContainsKey(reference.NodeId) && !reference.NodeId.IsAbsolute)
                        {

                            TreeNode child = new TreeNode(reference.DisplayName.Text);
                            child.Tag = reference;
                            //子节点数量
                            numAttributesToRead++;
                            // The label is updated on every tenth added child, showing that
                            // child's name. The counter is local to each call level.
                            if (numAttributesToRead == 10)
                            {
                                loadlal.BeginInvoke(new Action(() =>
                                {
                                    loadlal.Text = "请稍等，正在加载节点数据(" + reference.DisplayName.Text + ")";
                                }));
                                numAttributesToRead = 0;
                            }
                            // Invoke waits for the UI thread to add the child, so the child is
                            // attached before its own children are added under it.
                            treeNode.TreeView.Invoke(new MethodInvoker(() => { treeNode.Nodes.Add(child); }));
                            // Registered before recursing, so a reference from a descendant back
                            // to this node is skipped.
                            nodemaps.Add(reference.NodeId, child);
                            //递归获取
                            AddNode(child, reference, nodemaps);
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
        }
        #endregion
        #region 去除连续的下划线
        /// <summary>
        /// 去除连续的下划线
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private static string RemoveConsecutiveDuplicates(string str)
        {
            // Collapses runs of underscores to a single one and keeps every other repeated
            // character. "a__b" becomes "a_b", "aa" stays "aa", and null or empty input is
            // returned unchanged.
            if (string.IsNullOrEmpty(str))
            {
                return str;
            }

            string result = str[0].ToString();

            for (int i = 1; i < str.Length; i++)
            {
                if (str[i] != str[i - 1])
                {
                    result += str[i];
                }
                else if (str[i] != '_')
                {
                    result += str[i];
                }
            }

            return result;
        }
        #endregion
        #region 遍历节点
        /// <summary>
        /// Visits every level of the tree. Only nodes that are checked and have no children become
        /// entries, and children of unchecked nodes are still searched.
        /// </summary>
        private void TraverseNodes(TreeNodeCollection nodes, ReadWriteType readWriteType)
        {
            int numAttributesToRead = 0;
            foreach (TreeNode currentNode in nodes)
            {

                if (currentNode.Checked && currentNode.Nodes.Count == 0)//节点被选中并且节点没有子节点
                {
                    reference = (ReferenceDescription)currentNode.Tag;
                    // Root nodes made by AddRoot have no Tag, so a checked root leaf yields null
                    // here and is skipped.
                    if (reference != null)
                    {
                        try
                        {
                            // Reads the node's attributes from the server. A
                            // ServiceResultException for one node skips that node and the walk
                            // goes on.
                            Opc.Ua.Node node = m_session.ReadNode(ExpandedNodeId.ToNodeId(reference.NodeId, m_session.NamespaceUris));
                            String nodename = node.DisplayName.Text;
                            Browser.BrowseAccess access = BrowerNode.GetAccessLevel(node);//获取节点的可用性

                            string nssource = m_session.NamespaceUris.GetString(node.NodeId.NamespaceIndex);
                            ExpandedNodeId expandedNodeId = new ExpandedNodeId(node.NodeId, nssource);
                            if (!BrowerNode.IsSupportedNodeIdType(expandedNodeId.IdType))
                            {
                                serverErrorNodeDescriptions.Add(new NodeBrower.ServerErrorNodeDescription() { Description = "Unsupported node id type '{nodeId.IdType}'" });
                            }
                            if (BrowerNode.GetAccessLevel(node) == Browser.BrowseAccess.Write)
                            {
                                serverErrorNodeDescriptions.Add(new NodeBrower.ServerErrorNodeDescription() { Description = "Cannot handle write only variable " + node.DisplayName + "." });
                            }
                            int typeRank;
                            IEnumerable<uint> arrayDimensions;
                            IEnumerable<NodeId> dataTypeIds;
                            string dataTypeName;
                            // Only nodes that Brower.IsVariable accepts become entries. It also
                            // supplies the data type ids and name used below.
                            if (BrowerNode.IsVariable(m_session, node, out typeRank, out arrayDimensions, out dataTypeIds, out dataTypeName))
                            {
                                nodeModel = new NodeModel();
                                nodeModel.NodeIDName = node.NodeId.ToString();
                                // Read again as a VariableNode to get its AccessLevel byte, which
                                // is stored as an AccessLevelType.
                                VariableNode variable = (VariableNode)m_session.ReadNode((NodeId)reference.NodeId.ToString());
                                nodeModel.AccessLevelType = (AccessLevelType)variable.AccessLevel;
                                nodeModel.NodeName = nodename;
                                if (readWriteType == ReadWriteType.ReadVar)//读变量
                                {
                                    // Name from the tree path. Each Chinese character becomes
                                    // "ZH2", other non-alphanumeric, non-whitespace characters
                                    // become "_", spaces are removed and underscore runs
                                    // collapsed. The tree path "Server\Temp 温度" gives
                                    // "Server_TempZH2ZH2T_R".
                                    nodeModel.IECName = RemoveConsecutiveDuplicates(Regex.Replace(ReplaceChinese(currentNode.FullPath, "ZH" + chineseReplacementNumber.ToString()), @"[^a-zA-Z0-9\s]", "_").Replace(" ", "")) + "T_R";
                                }
                                else//写变量
                                {
                                    nodeModel.IECName = RemoveConsecutiveDuplicates(Regex.Replace(ReplaceChinese(currentNode.FullPath, "ZH" + chineseReplacementNumber.ToString()), @"[^a-zA-Z0-9\s]", "_").Replace(" ", "")) + "T_W";
                                }
                                nodeModel.NodeType = dataTypeName;
                                nodeModel.readWriteType = readWriteType;
                                // A node with no data type, or one that maps to no IEC type, is
                                // skipped; the remaining nodes are still visited.
                                if (dataTypeIds.Count() == 0)
                                {
                                    continue;
                                }
                                // TryMapBuiltInType is called again for each use below. A null
                                // result means no IEC type, so the entry is dropped.
                                if (MappingHelper.TryMapBuiltInType(dataTypeIds) == null)
                                {
                                    continue;
                                }
                                // The mapped DateAndTime name is stored in its IEC spelling
                                // DATE_AND_TIME. Other mapped names are stored as they are.
                                if (MappingHelper.TryMapBuiltInType(dataTypeIds).ToString() == "DateAndTime")
                                {
                                    nodeModel.IECType = "DATE_AND_TIME";
                                }
                                else
                                {
                                    nodeModel.IECType = MappingHelper.TryMapBuiltInType(dataTypeIds).ToString();
                                }
                                numAttributesToRead++;
                                //每当计算器达到指定数值（合理的理解为一个小于最大变长数组数目的数值即可）则输出状态
                                if (numAttributesToRead == 10)
                                {
                                    this.BeginInvoke(new Action(() =>
                                    {
                                        loadlal.Text = "请稍等，正在生成映射变量(" + nodename + ")";
                                    }));
                                    numAttributesToRead = 0;
                                }
                                // An entry with the same IECName and kind already in the list is
                                // not added again, so pressing the same add button twice does not
                                // duplicate entries.
                                if (!Common.nodeModels.Any(v => v.IECName == nodeModel.IECName && v.readWriteType == readWriteType))
                                {
                                    Common.nodeModels.Add(nodeModel);
                                }
                            }
                        }
                        catch(ServiceResultException)
                        {

                        }

                    }
                }
                // Recursion happens for any node with children, checked or not.
                if (currentNode.Nodes.Count > 0)
                {
                    TraverseNodes(currentNode.Nodes, readWriteType);
                }

            }
        }
        #endregion

        #region 窗口关闭事件
        private void MyForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            Common.isupdatavar = false; // 关闭窗口时设置变量为假
        }
        #endregion

        #region 去除中文
        /// <summary>
        /// Replaces each character in the range 4E00 to 9FA5 separately, so two such characters
        /// give two copies of the replacement.
        /// </summary>
        private static string ReplaceChinese(string input, string replacement)
        {
            // 定义用于匹配中文字符的正则表达式
            Regex rg = new Regex("[\u4e00-\u9fa5]");

            // 使用Regex类的Replace方法进行替换
            return rg.Replace(input, match => replacement);
        }
        #endregion

        #region 窗体加载响应
        /// <summary>
        /// When Common.isupdatavar is set, skips the connect page: it connects to the stored
        /// Common.URL, loads the tree and shows the Finish button right away.
        /// </summary>
        private void SelectedVariable_Load(object sender, EventArgs e)
        {
            //如果从跟变量那里确认了已经有了读/写，则直接获取服务器变量不用再加载
            if (Common.isupdatavar)
            {
                panel_Var.Controls.Clear();
                try
                {
                    // 等待任务完成并获取结果
                    m_session = client.Connect(Common.URL).GetAwaiter().GetResult(); // 连接Opc服务
                }
                catch (Exception ex)
                {
                    SystemInstances.Engine.MessageService.Error("获取服务端变量失败！" + ex.Message);
                    Common.isupdatavar = false;
                    Close();
                }
                // AddRoot queues the per-branch tasks but does not wait for them here, so branches
                // keep filling in after the form is shown.
                AddRoot();
                variableTable.Dock = DockStyle.Fill;
                panel_Var.Controls.Add(variableTable);
                panel2.Controls.Remove(button1);
                Button_Finish.Text = "完成";
                Button_Finish.Location = new Point(367, 20);
                Button_Finish.Size = new Size(114, 29);
                panel2.Controls.Add(Button_Finish); 
                // The flag is cleared so the shortcut applies to this opening only.
                Common.isupdatavar = false;
            }
        }
        #region 选择读变量
        /// <summary>
        /// button_Del_Click removes whatever is selected in either list, so a read selection clears
        /// any stale write selection.
        /// </summary>
        private void listBox_Read_SelectedIndexChanged(object sender, EventArgs e)
        {
            listBox_Write.SelectedIndex = -1;
        }
        #endregion

        #region 选择写变量
        /// <summary>
        /// Mirror of listBox_Read_SelectedIndexChanged, for the write list.
        /// </summary>
        private void listBox_Write_SelectedIndexChanged(object sender, EventArgs e)
        {
            listBox_Read.SelectedIndex = -1;
        }
        #endregion
        #endregion
    }
}
