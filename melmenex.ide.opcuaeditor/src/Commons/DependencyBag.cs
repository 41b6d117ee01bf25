/*
 * Gives the editor static access to framework services and defines an object property stored with
 * project objects. APEnvironment builds one DependencyBag the first time any of its members is
 * used. The bag's constructor asks the component model to fill its provider properties, and each
 * APEnvironment member then reads the matching provider. The object manager, engine and online
 * manager come from shared providers through Value, while the three Create methods call Create on
 * their providers each time. AutoGenProperty carries a single Editable flag.
 */
using _3S.CoDeSys.Core.Components;
using _3S.CoDeSys.Core.ComponentModel;
using _3S.CoDeSys.Core.Objects;
using _3S.CoDeSys.Core.Online;
using _3S.CoDeSys.Core;
using _3S.CoDeSys.TaskConfigUtilities;
using _3S.CoDeSys.POUObject;
using _3S.CoDeSys.STObject;
using System;

namespace melmenex.ide.opcuaeditor.Commons
{
    class APEnvironment
    {
        #region Private static vars

        /// <summary>
        /// Lazy delays building the bag, and so the injection, until first use; its default mode is
        /// thread-safe, so concurrent first calls still produce one bag.
        /// </summary>
        static Lazy<DependencyBag> s_bag = new Lazy<DependencyBag>(() => new DependencyBag());

        #endregion

        #region Public static vars & properties
        public static IObjectManager8 ObjectMgr
        {
            get { return (s_bag.Value.ObjectMgrProvider.Value); }
        }

        /// <summary>
        /// Unlike the service properties, this and the next two members go through Create on every
        /// call rather than reading a Value.
        /// </summary>
        public static ITaskConfigUtilities CreateTaskConfigUtilities()
        {
            return s_bag.Value.TaskConfigUtilitiesProvider.Create();
        }

        public static IPOUObject CreatePOUObject()
        {
            return s_bag.Value.POUObjectProvider.Create();
        }

        public static ISTImplementationObject CreateSTImplementationObject()
        {
            return s_bag.Value.STImplementationObjectProvider.Create();
        }

        public static IEngine8 Engine
        {
            get { return (s_bag.Value.EngineProvider.Value); }
        }

        public static IOnlineManager8 OnlineMgr
        {
            get { return (s_bag.Value.OnlineMgrProvider.Value); }
        }
        #endregion
    }

    /// <summary>
    /// The type GUID and storage version identify this property class when objects carrying it are
    /// saved and loaded.
    /// </summary>
    [TypeGuid("{12EC7F8C-0DB3-4BE8-801B-F9F7C56D68F7}")]
    [StorageVersion("3.5.10.0")]
    public class AutoGenProperty : GenericObject2, IObjectProperty
    {		
        #region Constructors

        public AutoGenProperty()
            : base()
        {
            // New instances start non-editable; POUHelpr attaches this property only to objects
            // created with bEditable false.
            m_bEditable = false;
        }

        #endregion
	
        #region Properties

        /// <summary>
        /// Stored under the key Editable and copied deeply when the owning object is duplicated.
        /// </summary>
        [DefaultSerialization("Editable")]
        [StorageVersion("3.5.10.0"), StorageIgnorable]
        [DefaultDuplication(DuplicationMethod.Deep)]
        bool m_bEditable;
        public bool Editable
        {
            get { return (m_bEditable); }
            set { m_bEditable = value; }
        }

        #endregion
    }

    internal class DependencyBag : IDependencyInjectable
    {
        public DependencyBag()
        {
            // Assigns the InjectSingleInstance properties below through their private setters;
            // until this returns they are null.
            ComponentModel.Singleton.InjectDependencies(this, GetType());
        }

        /// <summary>
        /// Required by IDependencyInjectable; nothing has to run after injection.
        /// </summary>
        public void InjectionComplete()
        {
        }

        #region Injection Entries

        /// <summary>
        /// Shared = true pairs with the shared provider type, whose Value is what APEnvironment
        /// reads.
        /// </summary>
        [InjectSingleInstance(Shared = true)]
        public ISharedSingleInstanceProvider<IObjectManager8> ObjectMgrProvider
        {
            get;
            private set;
        }

        [InjectSingleInstance]
        public ISingleInstanceProvider<ITaskConfigUtilities> TaskConfigUtilitiesProvider
        {
            get;
            private set;
        }

        [InjectSingleInstance]
        public ISingleInstanceProvider<IPOUObject> POUObjectProvider
        {
            get;
            private set;
        }

        [InjectSingleInstance]
        public ISingleInstanceProvider<ISTImplementationObject> STImplementationObjectProvider
        {
            get;
            private set;
        }

        [InjectSingleInstance(Shared = true)]
        public ISharedSingleInstanceProvider<IOnlineManager8> OnlineMgrProvider
        {
            get;
            private set;
        }

        [InjectSingleInstance(Shared = true)]
        public ISharedSingleInstanceProvider<IEngine8> EngineProvider
        {
            get;
            private set;
        }

        #endregion

    }
}
