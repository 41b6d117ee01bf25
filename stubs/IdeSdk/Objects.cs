// Stand-in for the PLC IDE host's object model: project objects, meta objects, structured views
// and an in-memory object manager.
using System;
using System.Collections.Generic;
using System.Linq;
using _3S.CoDeSys.Core.Objects;
using IdeSdk;

namespace _3S.CoDeSys.Core.Objects
{
    public interface IObject
    {
        string GetPositionText(long nPosition);
    }

    /// <summary>Base of the project objects.</summary>
    public class GenericObject2 : IObject
    {
        public virtual string GetPositionText(long nPosition) { return string.Empty; }
    }

    public interface IObjectProperty
    {
    }

    public interface IArchivable
    {
        string[] SerializableValueNames { get; }
        object GetSerializableValue(string stName);
        void SetSerializableValue(string stName, object value);
    }

    public interface IObjectFactory
    {
        IObject Create(params string[] factoryArguments);
    }

    public interface IMetaObjectStub
    {
        int ProjectHandle { get; }
        Guid ObjectGuid { get; }
        Guid ParentObjectGuid { get; }
        string Name { get; }
    }

    public interface IMetaObject : IMetaObjectStub
    {
        IObject Object { get; }
        bool IsToModify { get; }
        void AddProperty(IObjectProperty property);
    }

    public interface IEditor
    {
        void SetObject(int nProjectHandle, Guid objectGuid);
        void Reload();
        void UpdateContent();
        void Save(bool bCommit);
    }

    public interface ISVNode
    {
        void AddObject(Guid objectGuid, IObject obj, string stName, int nIndex);
    }

    public interface IStructuredView
    {
        int ProjectHandle { get; }
        ISVNode GetNode(Guid objectGuid);
    }

    public interface IObjectManager
    {
        Guid[] GetAllObjects(int nProjectHandle);
        IMetaObjectStub GetMetaObjectStub(int nProjectHandle, Guid objectGuid);
        void AddObject(int nProjectHandle, Guid parentGuid, Guid objectGuid, IObject obj, string stName, int nIndex);
        IMetaObject GetObjectToRead(int nProjectHandle, Guid objectGuid);
        IMetaObject GetObjectToModify(int nProjectHandle, Guid objectGuid);
        void SetObject(IMetaObject metaObject, bool bCommit, IEditor editor);
        IStructuredView GetStructuredView(int nProjectHandle, Guid viewGuid);
    }

    public interface IObjectManager8 : IObjectManager
    {
    }

    public interface IUniqueIdGenerator
    {
        void Reset();
        long GetNext(bool bMarkAsUsed);
        void Use(long nId);
        bool IsUsed(long nId);
        void RestoreFromString(string st);
        string StoreToString();
    }
}

namespace IdeSdk
{
    /// <summary>
    /// One object of a project. Objects are held live: a meta object opened for modification
    /// changes the stored object, and SetObject ends the modification.
    /// </summary>
    public class MetaObject : IMetaObject
    {
        internal MetaObject(ObjectManager.Entry entry, bool toModify)
        {
            Entry = entry;
            IsToModify = toModify;
        }
        internal ObjectManager.Entry Entry { get; }
        public int ProjectHandle => Entry.Project;
        public Guid ObjectGuid => Entry.Guid;
        public Guid ParentObjectGuid => Entry.Parent;
        public string Name => Entry.Name;
        public IObject Object => Entry.Object;
        public bool IsToModify { get; internal set; }

        public void AddProperty(IObjectProperty property)
        {
            if (!IsToModify)
                throw new InvalidOperationException("The object is not open for modification.");
            Entry.Properties.Add(property);
        }
    }

    public class ObjectManager : IObjectManager8
    {
        internal class Entry
        {
            public int Project;
            public Guid Guid, Parent;
            public string Name;
            public IObject Object;
            public readonly List<IObjectProperty> Properties = new List<IObjectProperty>();
        }

        readonly List<Entry> entries = new List<Entry>();

        public Guid[] GetAllObjects(int nProjectHandle)
        {
            lock (entries) return entries.Where(e => e.Project == nProjectHandle).Select(e => e.Guid).ToArray();
        }

        public IMetaObjectStub GetMetaObjectStub(int nProjectHandle, Guid objectGuid) => new MetaObject(Find(nProjectHandle, objectGuid), false);
        public IMetaObject GetObjectToRead(int nProjectHandle, Guid objectGuid) => new MetaObject(Find(nProjectHandle, objectGuid), false);
        public IMetaObject GetObjectToModify(int nProjectHandle, Guid objectGuid) => new MetaObject(Find(nProjectHandle, objectGuid), true);

        /// <summary>The parent must exist (Guid.Empty adds a top-level object) and hold no object of that name.</summary>
        public void AddObject(int nProjectHandle, Guid parentGuid, Guid objectGuid, IObject obj, string stName, int nIndex)
        {
            lock (entries)
            {
                if (parentGuid != Guid.Empty)
                    Find(nProjectHandle, parentGuid);
                if (entries.Any(e => e.Project == nProjectHandle && e.Parent == parentGuid && e.Name == stName))
                    throw new ArgumentException("An object named '" + stName + "' already exists there.");
                entries.Add(new Entry { Project = nProjectHandle, Parent = parentGuid, Guid = objectGuid, Name = stName, Object = obj });
            }
        }

        public void SetObject(IMetaObject metaObject, bool bCommit, IEditor editor)
        {
            if (!metaObject.IsToModify)
                throw new InvalidOperationException("The object is not open for modification.");
            ((MetaObject)metaObject).IsToModify = false;
        }

        /// <summary>Both structured views (devices and POUs) show the one object tree.</summary>
        public IStructuredView GetStructuredView(int nProjectHandle, Guid viewGuid) => new StructuredView(this, nProjectHandle);

        /// <summary>The children of an object, in the order they were added.</summary>
        public Guid[] GetChildren(int nProjectHandle, Guid parentGuid)
        {
            lock (entries) return entries.Where(e => e.Project == nProjectHandle && e.Parent == parentGuid).Select(e => e.Guid).ToArray();
        }

        Entry Find(int nProjectHandle, Guid objectGuid)
        {
            lock (entries)
            {
                Entry entry = entries.FirstOrDefault(e => e.Project == nProjectHandle && e.Guid == objectGuid);
                if (entry == null)
                    throw new ArgumentException("No object " + objectGuid.ToString("B") + " in project " + nProjectHandle);
                return entry;
            }
        }

        class StructuredView : IStructuredView, ISVNode
        {
            readonly ObjectManager manager;
            Guid node;
            public StructuredView(ObjectManager manager, int nProjectHandle)
            {
                this.manager = manager;
                ProjectHandle = nProjectHandle;
            }
            public int ProjectHandle { get; }
            public ISVNode GetNode(Guid objectGuid) => new StructuredView(manager, ProjectHandle) { node = objectGuid };
            public void AddObject(Guid objectGuid, IObject obj, string stName, int nIndex) => manager.AddObject(ProjectHandle, node, objectGuid, obj, stName, nIndex);
        }
    }

    /// <summary>The application object of a device.</summary>
    public class ApplicationObject : _3S.CoDeSys.Core.Objects.GenericObject2
    {
    }
}

namespace _3S.CoDeSys.Utilities
{
    /// <summary>Hands out ids counting up from 1, skipping those marked as used.</summary>
    public class DefaultUniqueIdGenerator : IUniqueIdGenerator
    {
        readonly HashSet<long> used = new HashSet<long>();

        public void Reset() { used.Clear(); }

        public long GetNext(bool bMarkAsUsed)
        {
            long id = 1;
            while (used.Contains(id))
                id++;
            if (bMarkAsUsed)
                used.Add(id);
            return id;
        }

        public void Use(long nId) { used.Add(nId); }
        public bool IsUsed(long nId) { return used.Contains(nId); }

        public void RestoreFromString(string st)
        {
            used.Clear();
            foreach (string id in st.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                used.Add(long.Parse(id));
        }

        public string StoreToString() { return string.Join(",", used.OrderBy(id => id)); }
    }
}
