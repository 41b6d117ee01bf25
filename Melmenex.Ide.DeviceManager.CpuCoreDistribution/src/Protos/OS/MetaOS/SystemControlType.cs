/*
 * Lists system control actions, with each member's attribute tying it to its protobuf schema name.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pbr = global::Google.Protobuf.Reflection;
namespace Protos.OS.MetaOS {
  #region Enums
  /// <summary>
  /// 系统控制类型
  /// </summary>
  public enum SystemControlType {
    /// <summary>
    /// Zero is protobuf's default for an unset enum field, so an absent value reads as Undefine.
    /// </summary>
    [pbr::OriginalName("Undefine")] Undefine = 0,
    [pbr::OriginalName("Shutdown")] Shutdown = 1,
    [pbr::OriginalName("Reboot")] Reboot = 2,
    [pbr::OriginalName("Sleep")] Sleep = 3,
    [pbr::OriginalName("Hibernate")] Hibernate = 4,
  }
  #endregion
}

#endregion Designer generated code
