/*
 * Generated protobuf enum listing three virtual machine states. Running holds zero, so a status
 * field left unset reads as Running, not as a missing value.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Protos.Services.VirtualMachine {

  #region Enums
  public enum VirtualMachineStatus {
    [pbr::OriginalName("Running")] Running = 0,
    [pbr::OriginalName("Paused")] Paused = 1,
    [pbr::OriginalName("ShutOff")] ShutOff = 2,
  }
  #endregion

}

#endregion Designer generated code
