// Stand-in for the PLC IDE host's device objects: connectors, host parameter sets, parameters and
// their I/O mappings.
using System;
using System.Collections.Generic;
using _3S.CoDeSys.Core.Components;
using _3S.CoDeSys.Core.Objects;
using _3S.CoDeSys.Core.Online;
using _3S.CoDeSys.DeviceObject;

namespace _3S.CoDeSys.DeviceObject
{
    public enum ConnectorRole { Parent, Child }
    public enum AccessRight { None, Read, Write, ReadWrite }
    public enum ChannelType { None, Input, Output }

    public interface IDriverInfo
    {
        string BusCycleTask { get; set; }
        bool NeedsBusCycle { get; set; }
    }

    public interface IConnector
    {
        ConnectorRole ConnectorRole { get; }
        IParameterSet HostParameterSet { get; }
    }

    public interface IConnector5 : IConnector
    {
        IDriverInfo DriverInfo { get; }
    }

    public interface IDeviceObject : IObject
    {
        IList<IConnector> Connectors { get; }
    }

    public interface IExplicitConnector
    {
        IObject GetDeviceObject();
    }

    public interface ISlotDeviceObject
    {
        IObject GetDeviceObject();
    }

    public interface IStringRef
    {
        string Default { get; }
    }

    public interface IStringTable
    {
        IStringRef CreateStringRef(string stNamespace, string stIdentifier, string stDefault);
    }

    public interface IParameterSection
    {
    }

    public interface IVariableMappingCollection : IEnumerable<string>
    {
        void AddMapping(string stVariable, bool bCreateVariable);
    }

    public interface IIoMapping
    {
        IVariableMappingCollection VariableMappings { get; }
    }

    public interface IDataElement
    {
        string Value { get; set; }
        IIoMapping IoMapping { get; }
    }

    public interface IDataElement2 : IDataElement
    {
        IOnlineVarRef CreateWatch();
    }

    public interface IDataElement6 : IDataElement2
    {
    }

    public interface IParameter : IDataElement6
    {
        long Id { get; }
        IStringRef Name { get; }
        ChannelType ChannelType { get; }
        string ParamType { get; }
    }

    public interface IParameter4 : IParameter
    {
        bool Download { get; }
        void SetDownload(bool bDownload);
    }

    public interface IParameter21 : IParameter4
    {
        bool BidirectionalOutput { get; set; }
    }

    public interface IParameter22 : IParameter21
    {
    }

    public interface IParameterSet : IEnumerable<IParameter>
    {
        IParameter GetParameter(long lParameterId);
    }

    public interface IParameterSet2 : IParameterSet
    {
        IStringTable StringTable { get; }
        IParameter AddParameter(long lParameterId, IStringRef name, IStringRef description, AccessRight onlineAccess, AccessRight offlineAccess, ChannelType channelType, string stType, IParameterSection section);
    }

    public interface IParameterSet7 : IParameterSet2
    {
    }
}

namespace IdeSdk
{
    /// <summary>A device with one parent connector, whose host parameter set starts empty.</summary>
    public class DeviceObject : GenericObject2, IDeviceObject
    {
        public DeviceObject(string type, string id, string version)
        {
            DeviceType = type;
            DeviceId = id;
            Version = version;
        }
        public string DeviceType { get; }
        public string DeviceId { get; }
        public string Version { get; }
        public IList<IConnector> Connectors { get; } = new List<IConnector> { new Connector(ConnectorRole.Parent) };
    }

    /// <summary>Creates a device from its type, id and version.</summary>
    [TypeGuid("{84D12AA5-3225-473b-9DF6-18AF40889BDF}")]
    public class DeviceObjectFactory : IObjectFactory
    {
        public IObject Create(params string[] factoryArguments)
        {
            if (factoryArguments.Length != 3)
                throw new ArgumentException("A device needs its type, id and version.");
            return new DeviceObject(factoryArguments[0], factoryArguments[1], factoryArguments[2]);
        }
    }

    public class Connector : IConnector5
    {
        public Connector(ConnectorRole role) { ConnectorRole = role; }
        public ConnectorRole ConnectorRole { get; }
        public IParameterSet HostParameterSet { get; } = new ParameterSet();
        public IDriverInfo DriverInfo { get; } = new DriverInfo();
    }

    public class DriverInfo : IDriverInfo
    {
        public string BusCycleTask { get; set; }
        public bool NeedsBusCycle { get; set; }
    }

    public class StringRef : IStringRef
    {
        public string Namespace, Identifier;
        public string Default { get; set; }
    }

    public class StringTable : IStringTable
    {
        public IStringRef CreateStringRef(string stNamespace, string stIdentifier, string stDefault)
        {
            return new StringRef { Namespace = stNamespace, Identifier = stIdentifier, Default = stDefault };
        }
    }

    /// <summary>Parameters by id, in the order they were added; an id is taken once.</summary>
    public class ParameterSet : IParameterSet7
    {
        readonly List<Parameter> parameters = new List<Parameter>();
        public IStringTable StringTable { get; } = new StringTable();

        public IParameter GetParameter(long lParameterId) => parameters.Find(p => p.Id == lParameterId);

        public IParameter AddParameter(long lParameterId, IStringRef name, IStringRef description, AccessRight onlineAccess, AccessRight offlineAccess, ChannelType channelType, string stType, IParameterSection section)
        {
            if (GetParameter(lParameterId) != null)
                throw new ArgumentException("Parameter " + lParameterId + " already exists.");
            var parameter = new Parameter(lParameterId, name, description, channelType, stType);
            parameters.Add(parameter);
            return parameter;
        }

        public IEnumerator<IParameter> GetEnumerator() => parameters.GetEnumerator();
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Parameter : IParameter22, IIoMapping
    {
        readonly List<OnlineVarRef> watches = new List<OnlineVarRef>();
        readonly VariableMappings mappings = new VariableMappings();

        public Parameter(long id, IStringRef name, IStringRef description, ChannelType channelType, string type)
        {
            Id = id;
            Name = name;
            Description = description;
            ChannelType = channelType;
            ParamType = type;
        }
        public long Id { get; }
        public IStringRef Name { get; }
        public IStringRef Description { get; }
        public ChannelType ChannelType { get; }
        public string ParamType { get; }
        public string Value { get; set; }
        public bool Download { get; private set; }
        public bool BidirectionalOutput { get; set; }
        public IIoMapping IoMapping => this;
        public IVariableMappingCollection VariableMappings => mappings;

        public void SetDownload(bool bDownload) { Download = bDownload; }

        public IOnlineVarRef CreateWatch()
        {
            var watch = new OnlineVarRef();
            lock (watches) watches.Add(watch);
            return watch;
        }

        /// <summary>The device reports the parameter's online value to every watch on it.</summary>
        public void ReportOnlineValue(object value)
        {
            lock (watches)
                foreach (OnlineVarRef watch in watches)
                    watch.Report(value);
        }
    }

    public class VariableMappings : List<string>, IVariableMappingCollection
    {
        public void AddMapping(string stVariable, bool bCreateVariable)
        {
            if (!Contains(stVariable))
                Add(stVariable);
        }
    }
}
