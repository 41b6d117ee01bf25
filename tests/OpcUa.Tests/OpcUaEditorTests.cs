/*
 * Tests the OPC UA editor plug-in inside the host environment. It checks which editor factories
 * accept the OPC UA object, connecting to and browsing a local server, mapping built-in data types
 * to IEC types, and tri-state ticking in the node tree. It also checks the variable dialog and the
 * manual path, both of which write a GVL, a task and device parameters into a project. The static
 * constructor sets the address-space setting before any test runs. Parallel runs are off because
 * Common and the object manager hold state that every test uses.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using _3S.CoDeSys.Core;
using _3S.CoDeSys.Core.Components;
using _3S.CoDeSys.Core.Objects;
using _3S.CoDeSys.Core.Views;
using _3S.CoDeSys.DeviceObject;
using IdeSdk;
using melmenex.ide.opcuaeditor;
using melmenex.ide.opcuaeditor.Commons;
using melmenex.ide.opcuaeditor.Model;
using melmenex.ide.opcuaeditor.NodeBrower;
using melmenex.ide.opcuaeditor.Object;
using Opc.Ua;
using Opc.Ua.Client;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace OpcUa.Tests
{
    public class OpcUaEditorTests
    {
        const string Url = "opc.tcp://127.0.0.1:4840";

        static OpcUaEditorTests()
        {
            // The setting is url=file. Setting it in the static constructor puts it in place
            // before the first test reaches the server.
            Environment.SetEnvironmentVariable(Session.AddressSpacesSetting, Url + "=" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "plant.txt"));
        }

        static IMetaObject Find(Project project, string name)
        {
            // Single throws unless exactly one object in the project has that name.
            Guid guid = SystemInstances.ObjectMgr.GetAllObjects(project.Handle).Single(g => SystemInstances.ObjectMgr.GetMetaObjectStub(project.Handle, g).Name == name);
            return SystemInstances.ObjectMgr.GetObjectToRead(project.Handle, guid);
        }

        /// <summary>
        /// An object's data device is named after it plus "(Data)", and its first connector holds
        /// the host parameters.
        /// </summary>
        static IConnector DataConnector(Project project, string objName) => ((IDeviceObject)Find(project, objName + "(Data)").Object).Connectors[0];

        [Theory]
        [InlineData("{90E521A6-3FB2-4352-A935-12F840BF38D4}")]
        [InlineData("{95ED6A97-F52B-4400-B8F7-658043B6B7C7}")]
        public void Editor_factory_accepts_only_the_OpcUa_object(string factoryGuid)
        {
            // Both factories must accept the OPC UA object type and refuse a GVL.
            var factory = ComponentManager.Singleton.CreateInstance<IModelessEditorViewFactory>(new Guid(factoryGuid));
            Assert.True(factory.AcceptsObjectType(typeof(OpcUaObject), new Type[0]));
            Assert.False(factory.AcceptsObjectType(typeof(GvlObject), new Type[0]));
        }

        [Fact]
        public async Task Client_connects_and_browses_the_objects_folder_of_a_known_server_only()
        {
            var client = new Client();
            await client.Connect(Url);
            var browse = new BrowseDescriptionCollection { new BrowseDescription { NodeId = ObjectIds.ObjectsFolder, ReferenceTypeId = ReferenceTypeIds.HierarchicalReferences } };
            // Only hierarchical references from the Objects folder are returned. Connecting to a
            // port where no server listens throws ServiceResultException.
            Assert.Equal(new[] { "Line1", "储罐" }, client.BrowsesVar(browse).Select(r => r.DisplayName.Text));
            await Assert.ThrowsAsync<ServiceResultException>(() => new Client().Connect("opc.tcp://127.0.0.1:4841"));
        }

        [Theory]
        [InlineData("i=1", IecType.BOOL)]
        [InlineData("i=14", null)]
        [InlineData("ns=2;i=1", null)]
        public void Built_in_data_types_map_to_IEC_types(string dataTypeId, IecType? expected)
        {
            // i=1 is the OPC UA built-in Boolean and maps to BOOL. i=14 and an id in namespace 2
            // both give null.
            Assert.Equal(expected, MappingHelper.TryMapBuiltInType(new[] { NodeId.Parse(dataTypeId) }));
        }

        [Fact]
        public void Ticking_propagates_down_and_a_partly_ticked_parent_becomes_null()
        {
            var line = new CheckTreeModel { NodeName = "Line1" };
            var speed = new CheckTreeModel { NodeName = "Speed", Parent = line };
            var count = new CheckTreeModel { NodeName = "Count", Parent = line };
            line.ChildrenNode.Add(speed);
            line.ChildrenNode.Add(count);

            // Ticking a parent ticks every child. Unticking one child makes the parent null,
            // meaning partly ticked, and ticking that child again restores true.
            line.NodeChecked = true;
            Assert.True(speed.NodeChecked == true && count.NodeChecked == true);
            count.NodeChecked = false;
            Assert.Null(line.NodeChecked);
            count.NodeChecked = true;
            Assert.True(line.NodeChecked);
        }

        /// <summary>The host example opens the Windows Forms dialog and drives it as a user would.</summary>
        [Fact]
        public void Variable_dialog_connects_browses_adds_deletes_and_finishes()
        {
            var messages = ((MessageService)SystemInstances.Engine.MessageService).Messages;
            int before = messages.Count;

            // Run creates the project and drives the dialog to completion. The asserts below read
            // back what it wrote.
            Project project = OpcUaHost.Program.Run(Url);

            string gvl = ((TextVarDeclObject)((GvlObject)Find(project, "OPCUA_Client_GVL").Object).EmbeddedObjects[0]).TextDocument.Text;
            // The GVL keeps read variables with a T_R suffix and their IEC types. The asserts
            // check that the T_W variable and anything named History were not written.
            Assert.Contains("ZH2ZH2_ZH2ZH2T_R:REAL;", gvl);
            Assert.Contains("Line1_StartedT_R:DATE_AND_TIME;", gvl);
            Assert.DoesNotContain("History", gvl);
            Assert.DoesNotContain("ZH2ZH2_ZH2ZH2T_W", gvl);
            // The data task calls only OPCUA_Client_PRG.
            Assert.Equal(new[] { "OPCUA_Client_PRG" }, ((TaskObject)Find(project, "OPCUA_Client_Data_Task").Object).PouCalls);
            IConnector connector = DataConnector(project, "OPCUA_Client");
            // Host parameter 2000000 carries exactly one variable mapping, the full path of a GVL
            // variable.
            Assert.Equal("Application.OPCUA_Client_GVL.Line1_CountT_R", ((IDataElement)connector.HostParameterSet.GetParameter(2000000)).IoMapping.VariableMappings.Single());
            Assert.Equal(new[] { "5", "4" }, new long[] { 3000000, 2999999 }.Select(id => ((IDataElement)connector.HostParameterSet.GetParameter(id)).Value));
            Assert.Equal(Url, Common.GetURL(connector));
            // GetURL and GetParameter read back what the dialog stored on the connector.
            Assert.Equal("2", ((IDataElement)Common.GetParameter(connector)).Value);
            // The message count is unchanged, so no message was logged during the run.
            Assert.Equal(before, messages.Count);
        }

        [Fact]
        public void Manual_mapping_adds_the_parameters_without_variable_mappings()
        {
            // This builds a bare project with an active application by hand. It then fills
            // Common's static state the way the dialog would, and the Clear is needed because
            // nodeModels is shared with the other tests.
            Project project = ((ProjectManager)SystemInstances.Engine.Projects).CreateProject("Manual");
            project.ActiveApplication = Guid.NewGuid();
            SystemInstances.ObjectMgr.AddObject(project.Handle, Guid.Empty, project.ActiveApplication, new ApplicationObject(), "Application", -1);
            Common.ObjName = "Manual";
            Common.nodeModels.Clear();
            Common.nodeModels.Add(new NodeModel { NodeIDName = "ns=2;s=Line1.Speed", NodeName = "Speed", IECName = "Line1_SpeedT_W", IECType = "LREAL", readWriteType = ReadWriteType.WriteVar });

            // CreateDevice works from Common.ObjName, so that field must be set first.
            // AddParameter called with false adds the parameter with no variable mapping.
            Common.CreateDevice();
            Common.AddParameter(Common.nodeModels, false, null);

            IParameter write = DataConnector(project, "Manual").HostParameterSet.GetParameter(2100000);
            // An IEC type of LREAL becomes the parameter type std:LREAL.
            Assert.Equal("std:LREAL", write.ParamType);
            Assert.Empty(write.IoMapping.VariableMappings);
        }
    }
}
