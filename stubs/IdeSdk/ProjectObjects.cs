// Stand-in for the PLC IDE host's language objects: text documents, declarations, global
// variable lists, programs with structured text, and the task configuration.
using System;
using System.Collections.Generic;
using System.Linq;
using _3S.CoDeSys.Core;
using _3S.CoDeSys.Core.Components;
using _3S.CoDeSys.Core.Objects;
using _3S.CoDeSys.GVLObject;
using _3S.CoDeSys.ImplementationObject;
using _3S.CoDeSys.POUObject;
using _3S.CoDeSys.STObject;
using _3S.CoDeSys.TaskConfigUtilities;
using _3S.CoDeSys.TextDocument;
using _3S.CoDeSys.VarDeclObject;

namespace _3S.CoDeSys.TextDocument
{
    public interface ITextDocument
    {
        string Text { get; set; }
        void Insert(int nOffset, string st);
    }
}

namespace _3S.CoDeSys.VarDeclObject
{
    public interface IVarDeclObject : IObject { }

    public interface ITextVarDeclObject : IVarDeclObject
    {
        ITextDocument TextDocument { get; }
    }
}

namespace _3S.CoDeSys.ImplementationObject
{
    public interface IImplementationObject : IObject { }
}

namespace _3S.CoDeSys.STObject
{
    public interface ISTImplementationObject : IImplementationObject
    {
        ITextDocument TextDocument { get; }
    }
}

namespace _3S.CoDeSys.POUObject
{
    public interface IPOUObject : IObject
    {
        IVarDeclObject Interface { get; }
        IImplementationObject Implementation { get; set; }
    }
}

namespace _3S.CoDeSys.GVLObject
{
    public interface IGVLObject : IObject
    {
        IList<IObject> EmbeddedObjects { get; }
    }
}

namespace _3S.CoDeSys.TaskConfigUtilities
{
    public interface ITaskConfigUtilities
    {
        void Initialize(int nProjectHandle, Guid objectGuid);
        void AddTask(string stPouName, string stTaskName, string stTaskGroup, int nIntervalMs, bool bFreewheeling);
    }
}

namespace IdeSdk
{
    public class PlainTextDocument : ITextDocument
    {
        public string Text { get; set; } = string.Empty;
        public void Insert(int nOffset, string st) { Text = Text.Insert(nOffset, st); }
    }

    /// <summary>A declaration held as text, archived under the value name "TextDocument".</summary>
    public class TextVarDeclObject : GenericObject2, ITextVarDeclObject, IArchivable
    {
        public TextVarDeclObject(string text) { TextDocument = new PlainTextDocument { Text = text }; }
        public ITextDocument TextDocument { get; private set; }
        public string[] SerializableValueNames => new[] { "TextDocument" };

        public object GetSerializableValue(string stName)
        {
            if (stName != "TextDocument")
                throw new ArgumentException("No value " + stName);
            return TextDocument;
        }

        public void SetSerializableValue(string stName, object value)
        {
            if (stName != "TextDocument")
                throw new ArgumentException("No value " + stName);
            TextDocument = (ITextDocument)value;
        }
    }

    /// <summary>A global variable list whose embedded declaration starts empty.</summary>
    public class GvlObject : GenericObject2, IGVLObject
    {
        public IList<IObject> EmbeddedObjects { get; } = new List<IObject> { new TextVarDeclObject("VAR_GLOBAL\nEND_VAR\n") };
    }

    [TypeGuid("{5B8AA524-6574-48c0-B33E-215C0DABB02D}")]
    public class GvlObjectFactory : IObjectFactory
    {
        public IObject Create(params string[] factoryArguments) => new GvlObject();
    }

    public class PouObject : GenericObject2, IPOUObject
    {
        public IVarDeclObject Interface { get; } = new TextVarDeclObject(string.Empty);
        public IImplementationObject Implementation { get; set; }
    }

    public class STImplementationObject : GenericObject2, ISTImplementationObject
    {
        public ITextDocument TextDocument { get; } = new PlainTextDocument();
    }

    /// <summary>The task configuration of an application.</summary>
    public class TaskConfigObject : GenericObject2
    {
    }

    public class TaskObject : GenericObject2
    {
        public string Group;
        public int IntervalMs;
        public bool Freewheeling;
        public readonly List<string> PouCalls = new List<string>();
    }

    /// <summary>
    /// Adds tasks to the task configuration of the application that holds the object given to
    /// Initialize; the configuration is created when the application has none.
    /// </summary>
    public class TaskConfigUtilities : ITaskConfigUtilities
    {
        int project;
        Guid application;

        public void Initialize(int nProjectHandle, Guid objectGuid)
        {
            var manager = (ObjectManager)SystemInstances.ObjectMgr;
            Guid guid = objectGuid;
            while (!(manager.GetObjectToRead(nProjectHandle, guid).Object is ApplicationObject))
            {
                guid = manager.GetMetaObjectStub(nProjectHandle, guid).ParentObjectGuid;
                if (guid == Guid.Empty)
                    throw new ArgumentException("The object is in no application.");
            }
            project = nProjectHandle;
            application = guid;
        }

        public void AddTask(string stPouName, string stTaskName, string stTaskGroup, int nIntervalMs, bool bFreewheeling)
        {
            if (application == Guid.Empty)
                throw new InvalidOperationException("Initialize was not called.");
            Guid config = ChildOf<TaskConfigObject>(application, "Task Configuration");
            Guid task = ChildOf<TaskObject>(config, stTaskName);
            var taskObject = (TaskObject)SystemInstances.ObjectMgr.GetObjectToRead(project, task).Object;
            taskObject.Group = stTaskGroup;
            taskObject.IntervalMs = nIntervalMs;
            taskObject.Freewheeling = bFreewheeling;
            if (!taskObject.PouCalls.Contains(stPouName))
                taskObject.PouCalls.Add(stPouName);
        }

        Guid ChildOf<T>(Guid parent, string name) where T : IObject, new()
        {
            var manager = (ObjectManager)SystemInstances.ObjectMgr;
            foreach (Guid child in manager.GetChildren(project, parent))
            {
                IMetaObject meta = manager.GetObjectToRead(project, child);
                if (meta.Object is T && meta.Name == name)
                    return child;
            }
            Guid guid = Guid.NewGuid();
            manager.AddObject(project, parent, guid, new T(), name, -1);
            return guid;
        }
    }
}
