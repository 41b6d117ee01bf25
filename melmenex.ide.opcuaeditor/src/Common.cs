/*
 * Builds, inside the primary CoDeSys project, the objects an OPC UA client setup needs, and
 * derives each object's name from the shared ObjName: a global variable list ObjName_GVL, a device
 * ObjName(Data), a program ObjName_PRG and a task that calls that program. AddGvl appends one
 * declaration per NodeModel to that list. AddParameter writes numbered host parameters for each
 * read or write node onto the device's parent connector, plus counts, a state and the server URL,
 * and can map them to the list's variables. Later steps find earlier objects again by name, so the
 * list and device must exist before AddGvl and AddParameter, and the program before CreateTask.
 * The builders catch exceptions and show the message through the engine's message service;
 * GetParameter and GetURL read back the state and URL by their fixed ids.
 */
using _3S.CoDeSys.Core;
using _3S.CoDeSys.Core.Components;
using _3S.CoDeSys.Core.Objects;
using _3S.CoDeSys.Core.Online;
using _3S.CoDeSys.Core.Views;
using _3S.CoDeSys.DeviceObject;
using _3S.CoDeSys.GVLObject;
using _3S.CoDeSys.TaskConfigUtilities;
using _3S.CoDeSys.TextDocument;
using melmenex.ide.opcuaeditor.Commons;
using melmenex.ide.opcuaeditor.Forms;
using melmenex.ide.opcuaeditor.Model;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Windows.Threading;
using Opc.Ua;
namespace melmenex.ide.opcuaeditor
{
    /// <summary>
    /// Static state shared by all builders: ObjName, serverUrl and nodeModels must be set
    /// beforehand, because every object name, mapping path and URL value comes from them.
    /// </summary>
    class Common
    {
        internal static readonly Guid OpcUaEditor = new Guid("{E5B60C93-5445-4e40-ADA9-CD9C005549B4}");

        /// <summary>
        /// Loaded once when the class is first used; the resource name must match the embedded
        /// icon's path exactly, or the null stream makes the Icon constructor throw and the whole
        /// static initialization of Common fails.
        /// </summary>
        internal static Icon OPCUAIcon = new Icon(Assembly.GetExecutingAssembly().GetManifestResourceStream("melmenex.ide.opcuaeditor.Resources.OPCUA.ico"));

        internal static bool isupdatavar = false;
        internal static bool iscreatobject = false;

        internal static bool ServerStatus;

        internal static bool issubinit = false;

        internal static string URL;

        internal static Guid CurrentGuid;

        internal static string OPCUA_State;

        //用于创建全局变量
        internal static List<NodeModel> nodeModels = new List<NodeModel>();
        //Node对象的名称
        public static string ObjName;
        //Server对象的Url
        public static string serverUrl;

        public static bool isInit = false;
        public static bool isGetParameter = true;
        public static IOnlineVarRef onlineVarRef;
        private static IOnlineVarRef _watchload;
        internal static IOnlineVarRef _watch;
        /// <summary>
        /// AddParameter sets these to the parent connector and host parameter set it last handled,
        /// so each run overwrites them.
        /// </summary>
        private static IParameterSet7 iparameterSetstatus;
        private static IParameterSection subsectionstatus;
        private static IConnector connectortt;
        /// <summary>
        /// Id counters for the four parameter ranges. AddParameter resets them and leaves each one
        /// a step past the last id it handed out, so subtracting the range start gives the number
        /// of parameters made.
        /// </summary>
        internal static int NodeIdReadstart;
        internal static int NodeIdWritestart;
        internal static int NodeReadstart;
        internal static int NodeWritestart;



        /// <summary>
        /// Creates the global variable list ObjName_GVL under the first object whose name contains
        /// "Application"; AddGvl and the mapping paths in AddParameter find it again by that name.
        /// </summary>
        internal static void CreateGVL()
        {

            try
            {
                IProject pj = SystemInstances.Engine.Projects.PrimaryProject;
                var token = Guid.NewGuid();
                // The factory is chosen by its type GUID; AddGvl later casts the object of this
                // name to IGVLObject, so the factory must yield a GVL.
                var objectFactory = ComponentManager.Singleton.CreateInstance<IObjectFactory>(new Guid("{5B8AA524-6574-48c0-B33E-215C0DABB02D}"));

                var metaObject = objectFactory.Create();
                IMetaObjectStub application = null;
                // Contains matches any name holding "Application", and the break keeps the first
                // match in GetAllObjects order.
                foreach (var guid in SystemInstances.ObjectMgr.GetAllObjects(pj.Handle))
                {
                    var stub = SystemInstances.ObjectMgr.GetMetaObjectStub(pj.Handle, guid);
                    if (stub.Name.Contains("Application"))
                    {
                        application = stub;
                        break;
                    }

                }
             
                // With no matching object nothing is created and no message is shown.
                if (application != null)
                {
                    SystemInstances.ObjectMgr.AddObject(pj.Handle, application.ObjectGuid, Guid.NewGuid(), metaObject, ObjName + "_GVL", -1);
                }
            }
            catch (Exception ex)
            {
                SystemInstances.Engine.MessageService.Error(ex.Message);
            }
        }

        /// <summary>
        /// Adds one declaration per model before END_VAR in each object whose name contains
        /// ObjName_GVL, then commits it; with ObjName "X", a list named "X_GVL2" matches too.
        /// </summary>
        internal static void AddGvl(List<NodeModel> nodeModels)
        {
            try
            {
                IProject pj = SystemInstances.Engine.Projects.PrimaryProject;
                //查找所有的对象
                foreach (var t in SystemInstances.ObjectMgr.GetAllObjects(pj.Handle))
                {
                    var objstub = SystemInstances.ObjectMgr.GetMetaObjectStub(pj.Handle, t);
                    if (objstub.Name.Contains(ObjName + "_GVL"))
                    {
                        string str = null;
                        var target = SystemInstances.ObjectMgr.GetObjectToModify(pj.Handle, t);
                        IGVLObject GVLObject = (IGVLObject)target.Object;
                        // The text is the first serializable value of the first embedded object;
                        // imm is that same object, and the edited document is written back into it
                        // below.
                        var imm = (IArchivable)GVLObject.EmbeddedObjects[0];

                        ITextDocument tex = ((IArchivable)GVLObject.EmbeddedObjects[0]).GetSerializableValue((((IArchivable)GVLObject.EmbeddedObjects[0]).SerializableValueNames[0]).ToString()) as ITextDocument;

                        // Only the first END_VAR is used, so the lines land in the first VAR
                        // block.
                        int index = tex.Text.IndexOf("END_VAR");

                        // Models A (BOOL) and B (INT) give "A:BOOL;\nB:INT;\n".
                        foreach (var nodeModel in nodeModels)
                        {
                            str = str + nodeModel.IECName + ":" + nodeModel.IECType + ";" + "\n";
                        }

                        // An empty model list leaves str null, so nothing is inserted, but the
                        // object is still written back and committed.
                        if (str != null)
                        {
                            tex.Insert(index, str);
                        }


                        imm.SetSerializableValue((((IArchivable)GVLObject.EmbeddedObjects[0]).SerializableValueNames[0]).ToString(), tex);

                        SystemInstances.ObjectMgr.SetObject(target, true, null);
                    }
                }
            }
            catch (Exception ex)
            {
                SystemInstances.Engine.MessageService.Error("创建全局变量对象失败！" + ex.Message);
            }
        }

        /// <summary>
        /// Creates a device from fixed factory arguments and adds it as ObjName(Data) under the
        /// topmost ancestor of the active application.
        /// </summary>
        internal static void CreateDevice()
        {
            try
            {
                int primaryProject = SystemInstances.Engine.Projects.PrimaryProject.Handle;
                var objectFactory = ComponentManager.Singleton.CreateInstance<IObjectFactory>(new Guid("{84D12AA5-3225-473b-9DF6-18AF40889BDF}"));
                // The "as" cast yields null if the factory's result is not an IDeviceObject.
                var deviceObject = (objectFactory.Create(new string[] { "33801", "1002 0010", "1.0.0.0" })) as IDeviceObject;
                IObjectManager objectManager = ComponentManager.Singleton.InstanceFactory.GetSystemInstance<IObjectManager>();
                IEngine engine = ComponentManager.Singleton.InstanceFactory.GetSystemInstance<IEngine>();
                Guid applicationGuid = engine.Projects.PrimaryProject.ActiveApplication;
                IMetaObjectStub objstub = objectManager.GetMetaObjectStub(primaryProject, applicationGuid);
                Guid parentId = Guid.Empty;
                // Walks up from the active application to the object that has no parent; with
                // Device > PLC > Application, parentId becomes PLC and then Device. If the
                // application has no parent, parentId stays Guid.Empty.
                while (objstub.ParentObjectGuid != Guid.Empty)
                {
                    objstub = objectManager.GetMetaObjectStub(primaryProject, objstub.ParentObjectGuid);
                    parentId = objstub.ObjectGuid;
                }
                // AddParameter looks the device up by this exact name, so both spellings must
                // match.
                SystemInstances.ObjectMgr.AddObject(primaryProject, parentId, Guid.NewGuid(), deviceObject, ObjName + "(Data)", -1);
            }
            catch (Exception ex)
            {
                SystemInstances.Engine.MessageService.Error("创建设备失败。" + ex.Message);
            }
        }

        internal async static void Test()
        {

        }

        /// <summary>
        /// Finds the ObjName(Data) device and, on each parent connector, adds a NodeId string
        /// parameter and a value parameter for every read or write model, then four count
        /// parameters, the state and the URL, and commits the device. Id layout: read NodeIds from
        /// 1000000, write NodeIds from 1100000, read values from 2000000, write values from
        /// 2100000, counts at 2999998 to 3000001, state at 3000002, URL at 3000003. Each range
        /// holds 100000 ids before it reaches the next one.
        /// </summary>
        internal static void AddParameter(List<NodeModel> nodeModels, bool IsMapping, DispatcherObject opcUaSettingView)
        {
            IMetaObject meta = null;
            var dataDeviceGuid = new Guid();
            try
            {
                IEngine engine = ComponentManager.Singleton.InstanceFactory.GetSystemInstance<IEngine>();
                var objectManager = ComponentManager.Singleton.InstanceFactory.GetSystemInstance<IObjectManager>();
                var primaryProject = SystemInstances.Engine.Projects.PrimaryProject.Handle;
                // No break here, so if several objects share the name, the last one found is used.
                // If none match, dataDeviceGuid stays empty and GetObjectToModify gets Guid.Empty.
                foreach (Guid t in objectManager.GetAllObjects(primaryProject))
                {
                    IMetaObjectStub objstub = objectManager.GetMetaObjectStub(primaryProject, t);
                    if (objstub.Name == ObjName + "(Data)")
                    {
                        dataDeviceGuid = objstub.ObjectGuid;
                    }
                }
                meta = APEnvironment.ObjectMgr.GetObjectToModify(primaryProject, dataDeviceGuid);

                // A missing object, or one that is not a device, ends the method with no message.
                if (meta == null || !(meta.Object is IDeviceObject))
                {
                    return;
                }
                else
                {
                    IDeviceObject device = GetDeviceObject(meta);
                    // foreach casts each connector to IConnector5; one that does not implement it
                    // throws InvalidCastException, which the catch below reports.
                    foreach (IConnector5 connectort in device.Connectors)
                    {
                        // Every parent connector gets the full parameter set; the static fields
                        // end up pointing at the last one.
                        if (connectort.ConnectorRole == ConnectorRole.Parent)
                        {
                            // This name must equal the task CreateTask adds, so the device's bus
                            // cycle runs in that task.
                            connectort.DriverInfo.BusCycleTask = "OPCUA_Client_Data_Task";
                            connectort.DriverInfo.NeedsBusCycle = true;
                            connectortt = connectort;
                            iparameterSetstatus = connectortt.HostParameterSet as IParameterSet7;
                            IStringTable stringTable = null;
                            stringTable = (iparameterSetstatus as IParameterSet2).StringTable;
                            // Counters restart for each parent connector, so every such connector
                            // gets the same ids.
                            NodeIdReadstart = 1000000;
                            NodeIdWritestart = 1100000;
                            NodeReadstart = 2000000;
                            NodeWritestart = 2100000;
                            foreach (var ndc in nodeModels)
                            {
                                // The read and write checks are separate; a model with any other
                                // readWriteType adds no parameters and advances no counter.
                                if (ndc.readWriteType == ReadWriteType.ReadVar)
                                {
                                    //首先添加读取NodeId
                                    var quotedNodeId = "'" + ndc.NodeIDName + "'";
                                    var Parameternametempd = stringTable.CreateStringRef("", "", ndc.NodeName);
                                    var ParameterNodeIDtempd = stringTable.CreateStringRef("", "", ndc.NodeIDName);
                                    var parameterReadNodeId = (iparameterSetstatus as IParameterSet2).AddParameter(NodeIdReadstart, Parameternametempd, ParameterNodeIDtempd, AccessRight.ReadWrite, AccessRight.ReadWrite, _3S.CoDeSys.DeviceObject.ChannelType.None, "std:STRING(255)", subsectionstatus) as IParameter22;
                                    // If the result is not an IParameter22, the settings are
                                    // skipped, but both counters below still advance.
                                    if (parameterReadNodeId != null)
                                    {
                                        (parameterReadNodeId as IParameter4).SetDownload(true);
                                        ((IDataElement)parameterReadNodeId).Value = quotedNodeId;
                                        (parameterReadNodeId as IParameter21).BidirectionalOutput = true;
                                    }
                                    var Parameternametemp = stringTable.CreateStringRef("", "", ndc.NodeName);
                                    var ParameterNodeIDtemp = stringTable.CreateStringRef("", "", ndc.NodeIDName);
                                    // The value parameter is an input channel typed from the
                                    // model, so IECType INT gives "std:INT".
                                    var parameterRead = (iparameterSetstatus as IParameterSet2).AddParameter(NodeReadstart, Parameternametemp, ParameterNodeIDtemp, AccessRight.ReadWrite, AccessRight.ReadWrite, _3S.CoDeSys.DeviceObject.ChannelType.Input, "std:" + ndc.IECType, subsectionstatus) as IParameter22;
                                    if (parameterRead != null)
                                    {
                                        (parameterRead as IParameter4).SetDownload(true);
                                        // With ObjName "OPC1" and IECName "Temp", the channel maps
                                        // to "Application.OPC1_GVL.Temp", the variable that AddGvl
                                        // declares.
                                        if (IsMapping)
                                        {
                                            (parameterRead as IDataElement).IoMapping.VariableMappings.AddMapping("Application." + ObjName + "_GVL." + ndc.IECName, false);
                                        }

                                    }

                                    // Both read counters advance together, so after two read
                                    // models they stand at 1000002 and 2000002.
                                    NodeIdReadstart = NodeIdReadstart + 1;
                                    NodeReadstart = NodeReadstart + 1;

                                }
                                if (ndc.readWriteType == ReadWriteType.WriteVar)
                                {
                                    //增加写入write_NodeId
                                    var quotedNodeId = "'" + ndc.NodeIDName + "'";
                                    var Parameternametempd = stringTable.CreateStringRef("", "", ndc.NodeName);
                                    var ParameterNodeIDtempd = stringTable.CreateStringRef("", "", ndc.NodeIDName);
                                    var parameterNodeId = (iparameterSetstatus as IParameterSet2).AddParameter(NodeIdWritestart, Parameternametempd, ParameterNodeIDtempd, AccessRight.ReadWrite, AccessRight.ReadWrite, _3S.CoDeSys.DeviceObject.ChannelType.None, "std:STRING(255)", subsectionstatus) as IParameter22;
                                    if (parameterNodeId != null)
                                    {
                                        (parameterNodeId as IParameter4).SetDownload(true);
                                        ((IDataElement)parameterNodeId).Value = quotedNodeId;
                                        (parameterNodeId as IParameter21).BidirectionalOutput = true;
                                    }
                                    var Parameternametemp = stringTable.CreateStringRef("", "", ndc.NodeName);
                                    var ParameterNodeIDtemp = stringTable.CreateStringRef("", "", ndc.NodeIDName);

                                    // Write values use an output channel; otherwise this matches
                                    // the read branch.
                                    var parameterwrite = (iparameterSetstatus as IParameterSet2).AddParameter(NodeWritestart, Parameternametemp, ParameterNodeIDtemp, AccessRight.ReadWrite, AccessRight.ReadWrite, _3S.CoDeSys.DeviceObject.ChannelType.Output, "std:" + ndc.IECType, subsectionstatus) as IParameter22;
                                    if (parameterwrite != null)
                                    {
                                        (parameterwrite as IParameter4).SetDownload(true);
                                        if (IsMapping)
                                        {
                                            (parameterwrite as IDataElement).IoMapping.VariableMappings.AddMapping("Application." + ObjName + "_GVL." + ndc.IECName, false);
                                        }

                                    }

                                    NodeIdWritestart = NodeIdWritestart + 1;
                                    NodeWritestart = NodeWritestart + 1;
                                }


                            }
                     
                            // Write NodeId count at 2999999: after one write model, 1100001 -
                            // 1100000 gives "1".
                            var ParameterNodeIdNumber = stringTable.CreateStringRef("", "", "NodeidNumber");
                            var ParameterNodeIdNumbertemp = stringTable.CreateStringRef("", "", "Nodeid的个数");
                            var ParameterNodeIdWriteNumber = (iparameterSetstatus as IParameterSet2).AddParameter(2999999, ParameterNodeIdNumber, ParameterNodeIdNumbertemp, AccessRight.ReadWrite, AccessRight.ReadWrite, _3S.CoDeSys.DeviceObject.ChannelType.None, "std:DWORD", subsectionstatus) as IParameter22;
                            if (ParameterNodeIdWriteNumber != null)
                            {
                                (ParameterNodeIdWriteNumber as IParameter4).SetDownload(true);
                                (ParameterNodeIdWriteNumber as IDataElement).Value = (NodeIdWritestart - 1100000).ToString();

                            }
                            var ParameterNodeIdNumberRead = stringTable.CreateStringRef("", "", "NodeidNumber");
                            var ParameterNodeIdNumbertempRead = stringTable.CreateStringRef("", "", "Nodeid的个数");
                            // Read NodeId count at 3000000: after three read models, 1000003 -
                            // 1000000 gives "3".
                            var ParameterNodeIdReadNumber = (iparameterSetstatus as IParameterSet2).AddParameter(3000000, ParameterNodeIdNumberRead, ParameterNodeIdNumbertempRead, AccessRight.ReadWrite, AccessRight.ReadWrite, _3S.CoDeSys.DeviceObject.ChannelType.None, "std:DWORD", subsectionstatus) as IParameter22;
                            if (ParameterNodeIdReadNumber != null)
                            {
                                (ParameterNodeIdReadNumber as IParameter4).SetDownload(true);
                                (ParameterNodeIdReadNumber as IDataElement).Value = (NodeIdReadstart - 1000000).ToString();

                            }


                            var ParameterNumber = stringTable.CreateStringRef("", "", "NodeNumber");
                            var ParameterNumbertemp = stringTable.CreateStringRef("", "", "Node的个数");
                            // The node counts at 2999998 and 3000001 always equal the NodeId
                            // counts, since each pair of counters advances in the same branch.
                            var ParameterWriteNumber = (iparameterSetstatus as IParameterSet2).AddParameter(2999998, ParameterNumber, ParameterNumbertemp, AccessRight.ReadWrite, AccessRight.ReadWrite, _3S.CoDeSys.DeviceObject.ChannelType.None, "std:DWORD", subsectionstatus) as IParameter22;
                            if (ParameterWriteNumber != null)
                            {
                                (ParameterWriteNumber as IParameter4).SetDownload(true);
                                (ParameterWriteNumber as IDataElement).Value = (NodeWritestart - 2100000).ToString();
                            }
                            var ParameterNumberRead = stringTable.CreateStringRef("", "", "NodeNumber");
                            var ParameterNumberWritetemp = stringTable.CreateStringRef("", "", "Node的个数");
                            var ParameterReadNumber = (iparameterSetstatus as IParameterSet2).AddParameter(3000001, ParameterNumberRead, ParameterNumberWritetemp, AccessRight.ReadWrite, AccessRight.ReadWrite, _3S.CoDeSys.DeviceObject.ChannelType.None, "std:DWORD", subsectionstatus) as IParameter22;
                            if (ParameterReadNumber != null)
                            {
                                (ParameterReadNumber as IParameter4).SetDownload(true);
                                (ParameterReadNumber as IDataElement).Value = (NodeReadstart - 2000000).ToString();
                            }
                            var ParameterNumberS1 = stringTable.CreateStringRef("", "", "State");
                            var ParameterNumberWritetemp1 = stringTable.CreateStringRef("", "", "设备的连接状态");
                            // State parameter at 3000002 is bidirectional and starts at "2";
                            // GetParameter reads it back by this id.
                            var ParameterDevState = (iparameterSetstatus as IParameterSet2).AddParameter(3000002, ParameterNumberS1, ParameterNumberWritetemp1, AccessRight.ReadWrite, AccessRight.ReadWrite, _3S.CoDeSys.DeviceObject.ChannelType.None, "std:DWORD", subsectionstatus) as IParameter22;
                            if (ParameterDevState != null)
                            {
                                (ParameterDevState as IParameter4).SetDownload(true);
                                (ParameterDevState as IParameter21).BidirectionalOutput = true;
                                (ParameterDevState as IDataElement).Value = "2";
                            }

                            var ParameterURL = stringTable.CreateStringRef("", "", "IP");
                            var ParameterURLd = stringTable.CreateStringRef("", "", "服务器的URL");
                            var ParameterIP = (iparameterSetstatus as IParameterSet2).AddParameter(3000003, ParameterURL, ParameterURLd, AccessRight.ReadWrite, AccessRight.ReadWrite, _3S.CoDeSys.DeviceObject.ChannelType.None, "std:STRING", subsectionstatus) as IParameter22;
                            if (ParameterIP != null)
                            {
                                (ParameterIP as IParameter4).SetDownload(true);
                                (ParameterIP as IDataElement).Value = "'" + serverUrl + "'";
                            }
                        }
                    }
                    // SetObject runs on the view's UI thread; the Windows Forms dialog passes no
                    // view and commits on its own thread. If no parent connector was found, the
                    // device is still committed with no changes.
                    Action commit = () =>
                    {
                        // Only commits if the object is still open for modification.
                        if (meta != null && meta.IsToModify)
                        {
                            APEnvironment.ObjectMgr.SetObject(meta, true, null);
                        }
                    };
                    if (opcUaSettingView != null)
                    {
                        // Mono's WindowsBase has Invoke(Delegate, ...) but not Invoke(Action), so this
                        // method still compiles there for the Windows Forms dialog.
                        opcUaSettingView.Dispatcher.Invoke((Delegate)commit);
                    }
                    else
                    {
                        commit();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure here, including the connector casts, is reported and not rethrown.
                SystemInstances.Engine.MessageService.Error("增加Parameter节点失败。" + ex.Message);
            }

        }
        /// <summary>
        /// 获取设备对象
        /// </summary>
        /// <param name="meta"></param>
        /// <returns></returns>
        public static IDeviceObject GetDeviceObject(IMetaObject meta)
        {
            // The checks run in order, and a later match overwrites an earlier one. A null meta or
            // Object, or no matching interface, returns null.
            IDeviceObject dev = null;
            if (meta != null && meta.Object != null)
            {
                if (meta.Object is IExplicitConnector)
                {
                    IExplicitConnector explicitConnector = meta.Object as IExplicitConnector;
                    if (explicitConnector != null)
                        dev = explicitConnector.GetDeviceObject() as IDeviceObject;
                }
                if (meta.Object is IDeviceObject)
                {
                    dev = meta.Object as IDeviceObject;
                }
                // For a slot, the device comes from the slot itself, not from the object.
                if (meta.Object is ISlotDeviceObject)
                {
                    dev = (meta.Object as ISlotDeviceObject).GetDeviceObject() as IDeviceObject;
                }
            }
            return dev;
        }

        /// <summary>
        /// Creates program ObjName_PRG with an empty VAR block and a body that references each
        /// variable of the static nodeModels list, so that list must be filled first.
        /// </summary>
        internal static void CreatePOUObject()
        {
            string str = null;
            string strheader = null;
            strheader = strheader + "PROGRAM " + ObjName + "_PRG" + "\nVAR\nEND_VAR";


            // Each model adds a line such as "X_GVL.Temp; \n"; an empty list leaves the body null.
            foreach (var nod in nodeModels)
            {
                str = str + ObjName + "_GVL." + nod.IECName + "; " + "\n";
            }

            Guid ParentGUID = new Guid();
            try
            {
                IProject pj = SystemInstances.Engine.Projects.PrimaryProject;
                var objectGuids = SystemInstances.ObjectMgr.GetAllObjects(pj.Handle);
                int primaryProject = SystemInstances.Engine.Projects.PrimaryProject.Handle;

                // No break here, so the last object whose name contains "Application" becomes the
                // parent; if none matches, ParentGUID stays empty.
                foreach (var t in objectGuids)
                {

                    var objstub = SystemInstances.ObjectMgr.GetMetaObjectStub(pj.Handle, t);
                    if (objstub.Name.Contains("Application"))
                    {
                        ParentGUID = t;
                    }

                }


                POUHelpr.CreatePOU(primaryProject, ParentGUID, ParentGUID, ObjName + "_PRG", strheader, str, false);
            }
            catch (Exception ex)
            {
                SystemInstances.Engine.MessageService.Error("创建POU对象失败！" + ex.Message);
            }
        }

        /// <summary>
        /// Adds task "OPCUA_Client_Data_Task", which calls ObjName_PRG, for each object whose name
        /// is exactly ObjName_PRG; without such an object nothing happens.
        /// </summary>
        internal static void CreateTask()
        {
            try
            {
                IProject pj = SystemInstances.Engine.Projects.PrimaryProject;
                var objectGuids = SystemInstances.ObjectMgr.GetAllObjects(pj.Handle);
                int primaryProject = SystemInstances.Engine.Projects.PrimaryProject.Handle;
                foreach (var t in objectGuids)
                {
                    var objstub = SystemInstances.ObjectMgr.GetMetaObjectStub(pj.Handle, t);
                    if (objstub.Name == ObjName + "_PRG")
                    {
                        ITaskConfigUtilities TaskUtilities = APEnvironment.CreateTaskConfigUtilities();
                        TaskUtilities.Initialize(primaryProject, t);
                        // The task name must match the BusCycleTask that AddParameter sets on the
                        // parent connectors.
                        TaskUtilities.AddTask(ObjName + "_PRG", "OPCUA_Client_Data_Task", "datasources", 50, false);
                    }

                }



            }
            catch (Exception ex)
            {

                SystemInstances.Engine.MessageService.Error("创建TASK对象失败！" + ex.Message);
            }
        }


        internal static void test()
        {

        }
        internal static IDataElement6 GetParameter(IConnector connectort)
        {
            // Reads the state parameter that AddParameter put at 3000002; returns null if it is
            // missing or not an IDataElement6.
            return connectort.HostParameterSet.GetParameter(3000002) as IDataElement6;
        }
        internal static string GetURL(IConnector connectort)
        {

            return (((_3S.CoDeSys.DeviceObject.IDataElement)(connectort.HostParameterSet.GetParameter(3000003) as _3S.CoDeSys.DeviceObject.IDataElement6)).Value.ToString()).Replace("'", "");
        }
    }
}
