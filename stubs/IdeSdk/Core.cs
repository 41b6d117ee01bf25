// Stand-in for the PLC IDE host's engine: projects, the message service and the system instances.
using System;
using System.Collections.Generic;
using _3S.CoDeSys.Core.Objects;
using _3S.CoDeSys.Core.Online;
using IdeSdk;

namespace _3S.CoDeSys.Core
{
    public interface IMessageService
    {
        void Error(string message);
        void Warning(string message);
    }

    public interface IProject
    {
        int Handle { get; }
        Guid ActiveApplication { get; }
    }

    public interface IProjectManager
    {
        IProject PrimaryProject { get; }
    }

    public interface IEngine
    {
        IProjectManager Projects { get; }
        IMessageService MessageService { get; }
    }

    public interface IEngine8 : IEngine
    {
    }

    /// <summary>
    /// The host's single engine, object manager and online manager.
    /// </summary>
    public static class SystemInstances
    {
        public static IEngine Engine { get; } = new Engine();
        public static IObjectManager ObjectMgr { get; } = new ObjectManager();
        public static IOnlineManager8 OnlineMgr { get; } = new OnlineManager();
    }
}

namespace IdeSdk
{
    using _3S.CoDeSys.Core;

    /// <summary>Keeps every message and echoes it to standard error.</summary>
    public class MessageService : IMessageService
    {
        public readonly List<string> Messages = new List<string>();
        public void Error(string message) { Add("Error: " + message); }
        public void Warning(string message) { Add("Warning: " + message); }
        void Add(string text)
        {
            lock (Messages) Messages.Add(text);
            Console.Error.WriteLine(text);
        }
    }

    public class Project : IProject
    {
        public int Handle { get; internal set; }
        public string Name { get; internal set; }
        public Guid ActiveApplication { get; set; }
    }

    public class ProjectManager : IProjectManager
    {
        int lastHandle;
        public IProject PrimaryProject { get; private set; }

        /// <summary>Opens a new empty project and makes it the primary one.</summary>
        public Project CreateProject(string name)
        {
            var project = new Project { Handle = ++lastHandle, Name = name };
            PrimaryProject = project;
            return project;
        }
    }

    public class Engine : IEngine8
    {
        public IProjectManager Projects { get; } = new ProjectManager();
        public IMessageService MessageService { get; } = new MessageService();
    }
}
