using System;

namespace Melmenex.Ide.SystemCore.UIManager.SE8010
{
    /// <summary>
    /// Local Device Management View를 오픈할 때 전달되는 데이터
    /// </summary>
    public class OpenLocalDeviceManagementViewEventArgs<TDevice> : EventArgs
    {
        /// <summary>
        /// Device is fixed at construction; handlers cannot replace it.
        /// </summary>
        public OpenLocalDeviceManagementViewEventArgs(TDevice device)
        {
            this.Device = device;
        }

        public TDevice Device { get; }
        /// <summary>
        /// Throws NullReferenceException when Device is null, since the constructor accepts any
        /// value including null.
        /// </summary>
        public override string ToString() => this.Device.ToString();
    }
}
