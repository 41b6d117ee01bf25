/*
 * Provides the CODESYS editor view for an OPC UA settings object by embedding the WPF
 * OpcUaSettingView in a Windows Forms ElementHost. SetObject must run first, since every object
 * lookup uses its project handle and GUID. Reload reads the object, copies its server URL, name
 * and init flag into the static Common fields and attaches a fresh OpcUaSettingViewModel.
 * UpdateContent writes those Common values back into a modifiable copy and saves it through the
 * object manager. Because Common is static, all open instances share the same settings values.
 * GetOnlineToRead finds a companion data device and creates an online watch from it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using _3S.CoDeSys;
using _3S.CoDeSys.Core;
using _3S.CoDeSys.Core.Components;
using _3S.CoDeSys.Core.Objects;
using _3S.CoDeSys.Core.Views;
using _3S.CoDeSys.DeviceObject;
using melmenex.ide.opcuaeditor.ViewModel;
using melmenex.ide.opcuaeditor.Interface;
using _3S.CoDeSys.Core.Online;
using melmenex.ide.opcuaeditor.Model;
using melmenex.ide.opcuaeditor.Commons;

namespace melmenex.ide.opcuaeditor.Forms
{
    public class OpcUaSettingWpfView : _3S.CoDeSys.Core.Objects.IEditor, IEditorView, IView
    {
        public readonly OpcUaSettingView _opcUaSettingView;
        private ElementHost _host;
        private string ViewName;
        List<CheckTreeModel> CheckTreeModel { get; set; } = new List<CheckTreeModel>();
        private int _nHandle;
        private bool isCanRemoveObj = false;
        private Guid _objectGuid;
        /// <summary>
        /// Static copy of the object GUID, refreshed whenever any instance's ObjectGuid getter
        /// runs, so it holds the GUID last read from any view.
        /// </summary>
        public static Guid _object;
        public IMetaObject _OnlinemetaObject;
        public IMetaObject _metaObject;
        /// <summary>
        /// Last position and length passed to Mark for each tag; marking the same tag again
        /// overwrites its entry.
        /// </summary>
        private Dictionary<object, Tuple<long, int>> _marks = new Dictionary<object, Tuple<long, int>>();
        private bool isGetPar = true;
        private bool isGetOnline = true;
        Guid dataDeviceGuid;
        private IOnlineVarRef _watch;
        string dataDeviceName;

        public OpcUaSettingWpfView()
        {
            _opcUaSettingView = new OpcUaSettingView(this);
            _host = new ElementHost()
            {
                Parent = _host,
                Dock = DockStyle.Fill,
                Child = _opcUaSettingView
            };
        }

        #region "IView"
        public Control Control
        {
            get { return _host; }
        }

        public Control[] Panes
        {
            get
            {
                return null;
            }
        }

        public string Caption
        {
            get
            {
                // For an object named Srv this gives Srv_Setting; before Reload sets ViewName the
                // caption is only _Setting.
                return ViewName + "_Setting";
            }
        }

        public string Description
        {
            get { return "OpcUaSettingView"; }
        }

        public Icon SmallIcon
        {
            get
            {
                return Common.OPCUAIcon;
            }
        }

        public Icon LargeIcon
        {
            get { return Common.OPCUAIcon; }
        }

        public _3S.CoDeSys.Core.Views.DockingPosition DefaultDockingPosition
        {
            get { return _3S.CoDeSys.Core.Views.DockingPosition.Document; }
        }

        public _3S.CoDeSys.Core.Views.DockingPosition PossibleDockingPositions
        {
            get { return _3S.CoDeSys.Core.Views.DockingPosition.Document; }
        }

        public bool CanExecuteStandardCommand(Guid commandGuid)
        {
            return false;
        }

        public void ExecuteStandardCommand(Guid commandGuid)
        {
        }
        #endregion

        #region "IEditorView" 
        public int ProjectHandle
        {
            get
            {
                return _nHandle;
            }
        }

        public Guid ObjectGuid
        {
            get
            {
                _object = _objectGuid;
                return _objectGuid;
            }
            set
            {
                _objectGuid = value;
            }
        }

        public _3S.CoDeSys.Core.Objects.IEditor Editor
        {
            get
            {
                return this;
            }
        }

        /// <summary>
        /// Orders two positions by the length of their position text: equal text gives 0, otherwise
        /// the shorter text sorts first.
        /// </summary>
        public int ComparePositions(long nPosition1, long nPosition2)
        {
            IObject iObject = GetObjectToRead() as IObject;
            if (iObject != null)
            {
                string sPosition = iObject.GetPositionText(nPosition1);
                string sPosition2 = iObject.GetPositionText(nPosition2);
                if (sPosition == sPosition2)
                    return 0;
                else if (sPosition.Length < sPosition2.Length)
                    return -1;
                else
                    return 1;
            }
            else
            {
                throw new Exception("....");
            }
        }

        public IMetaObject GetObjectToModify()
        {
            try
            {
                // GetObjectToRead may have replaced the cache with a read copy, so a modifiable
                // copy is fetched again unless one is already cached.
                if (_metaObject == null || !_metaObject.IsToModify)
                {
                    _metaObject = SystemInstances.ObjectMgr.GetObjectToModify(_nHandle, _objectGuid);
                }
                return _metaObject;
            }
            catch
            {
                // Any failure from the object manager yields null, which UpdateContent treats as
                // nothing to update.
                return null;
            }
        }

        public IMetaObject GetObjectToRead()
        {
            // Overwrites the cached _metaObject with the read copy, so the next GetObjectToModify
            // fetches a new modifiable one.
            return _metaObject = SystemInstances.ObjectMgr.GetObjectToRead(_nHandle, _objectGuid);
        }

        public override bool Equals(object obj)
        {
            OpcUaSettingWpfView objectToOpen = obj as OpcUaSettingWpfView;
            if (objectToOpen == null)
            {
                return false;
            }
            // Two views are equal when they edit the same object GUID in the same project handle.
            return _nHandle == objectToOpen._nHandle && _objectGuid == objectToOpen._objectGuid ? true : false;
        }

        public override int GetHashCode()
        {
            return _nHandle.GetHashCode() ^ _nHandle.GetHashCode();
        }

        public void GetSelection()
        {
        }

        public void Mark(long nPosition, int nLength, object tag)
        {
            _marks[tag] = new Tuple<long, int>(nPosition, nLength);
        }

        public void Reload()
        {
            IMetaObject iMetaObject = GetObjectToRead();
            IOpcuaObject iOpcuaObject = iMetaObject.Object as IOpcuaObject;
            if (iOpcuaObject != null)
            {
                Common.serverUrl = iOpcuaObject.ServerUrl;
                // The name is taken only while Common.ObjName is unset, so after the first Reload
                // it keeps that name even if another object loads.
                if (Common.ObjName == null)
                {
                    Common.ObjName = iOpcuaObject.Name;
                }

                Common.isInit = iOpcuaObject.IsInit;

            }
            ViewName = iMetaObject.Name;
            // A new view model is built on each reload and is given this view as its reference.
            _opcUaSettingView.DataContext = new OpcUaSettingViewModel(this);

        }

        public void UpdateContent()
        {
            IMetaObject metaObject = null;
            bool bUpdateContent = true;
            try
            {
                // Reuses the cached modifiable copy when one exists, so values go into the object
                // that Save commits.
                metaObject = GetObjectToModify();
                if (metaObject == null)
                {
                    return;
                }
                IOpcuaObject devObj = metaObject.Object as IOpcuaObject;
                if (devObj != null)
                {
                    // Pushes the shared Common values, edited through the view model, into the
                    // object.
                    devObj.Name = Common.ObjName;
                    devObj.IsInit = Common.isInit;
                    devObj.ServerUrl = Common.serverUrl;
                }
            }
            catch (Exception ee)
            {
                SystemInstances.Engine.MessageService.Warning(ee.Message);
                // On failure the save still runs, but with commit set to false.
                bUpdateContent = false;
            }
            finally
            {
                if (metaObject != null && metaObject.IsToModify)
                {
                    // Save acts on the cached _metaObject, which GetObjectToModify has just set to
                    // this same object.
                    Save(bUpdateContent);
                }
            }
        }

        public void Save(bool bCommit)
        {
            // Does nothing unless the cached object is a modifiable copy.
            if (_metaObject != null)
            {
                if (_metaObject.IsToModify)
                {
                    SystemInstances.ObjectMgr.SetObject(_metaObject, bCommit, this);
                }

            } 
        }

        public void Select(long nPosition, int nLength)
        {
        }

        public void SetObject(int nProjectHandle, Guid objectGuid)
        {
            // Clears the cache so the next lookup fetches the object for the new handle and GUID.
            _metaObject = null;
            _nHandle = nProjectHandle;
            _objectGuid = objectGuid;
        }

        #endregion
        public void UnmarkAll(object tag)
        {
            // Clears every mark, whatever tag is passed.
            _marks.Clear();
        }

        public void GetSelection(out long nPosition, out int nLength)
        {
            // No selection is tracked, so both outputs are always zero.
            nPosition = 0;
            nLength = 0;
        }

        private void tabPage1_Leave(object sender, System.EventArgs e)
        {
        }
        #region 온라인정보 읽어오기

        /// <summary>
        /// Searches the primary project, not _nHandle, for an object named Common.ObjName followed
        /// by "(Data)", for example Srv(Data) for Srv, and creates a watch on parameter 3000002 of
        /// that device's parent connector.
        /// </summary>
        public IOnlineVarRef GetOnlineToRead()
        {
            try
            {
                var engine = ComponentManager.Singleton.InstanceFactory.GetSystemInstance<_3S.CoDeSys.Core.IEngine>();
                var manager = ComponentManager.Singleton.InstanceFactory.GetSystemInstance<_3S.CoDeSys.Core.Objects.IObjectManager>();
                var handle = _3S.CoDeSys.Core.SystemInstances.Engine.Projects.PrimaryProject.Handle;
                foreach (Guid objectGuid in manager.GetAllObjects(handle))
                {
                    IMetaObjectStub metaObjectStub = manager.GetMetaObjectStub(handle, objectGuid);
                    // When no object name is set, the method returns null at the first object it
                    // visits.
                    if (Common.ObjName == null)
                    {
                        return null;
                    }
                    // If several objects match, the last one found wins, because dataDeviceGuid is
                    // overwritten on each match.
                    if (metaObjectStub.Name == Common.ObjName + "(Data)")
                    {
                        dataDeviceName = metaObjectStub.Name;
                        dataDeviceGuid = metaObjectStub.ObjectGuid;
                    }
                }

                // When no object matched, dataDeviceGuid still holds its default or a value from an
                // earlier call.
                IMetaObject Meta = APEnvironment.ObjectMgr.GetObjectToRead(handle, dataDeviceGuid);
                // The object is used only if it exists and is a device object.
                if (Meta != null)
                {
                    if (Meta.Object is IDeviceObject)
                    {
                        foreach (IConnector connector in Common.GetDeviceObject(Meta).Connectors)
                        {
                            // Only the first parent connector is examined; the method returns
                            // there whether or not a watch was created.
                            if (connector.ConnectorRole == ConnectorRole.Parent)
                            {
                                IDataElement6 el = (IDataElement6)connector.HostParameterSet.GetParameter(3000002);
                                if (el != null)
                                {
                                    _watch = ((IDataElement2)el).CreateWatch();
                                }
                                // If the parameter was not found, this returns whatever _watch
                                // held from an earlier call, or null.
                                return _watch;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }
            // Reached when no device or parent connector is found, or after any exception, which
            // is swallowed here.
            return null;
        }
        #endregion
    }
}
