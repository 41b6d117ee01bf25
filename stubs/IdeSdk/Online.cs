// Stand-in for the PLC IDE host's online layer: watches on device parameters.
using System.Collections.Generic;
using _3S.CoDeSys.Core.Online;

namespace _3S.CoDeSys.Core.Online
{
    public enum VarRefState { Inactive, Active }

    public delegate void OnlineVarRefEventHandler(IOnlineVarRef varRef);

    public interface IOnlineVarRef
    {
        event OnlineVarRefEventHandler Changed;
        VarRefState State { get; }
        object Value { get; }
    }

    public interface IOnlineManager8
    {
    }
}

namespace IdeSdk
{
    public class OnlineManager : IOnlineManager8
    {
    }

    /// <summary>A watch that stays inactive until the device reports a value.</summary>
    public class OnlineVarRef : IOnlineVarRef
    {
        public event OnlineVarRefEventHandler Changed;
        public VarRefState State { get; private set; } = VarRefState.Inactive;
        public object Value { get; private set; }

        internal void Report(object value)
        {
            Value = value;
            State = VarRefState.Active;
            Changed?.Invoke(this);
        }
    }
}
