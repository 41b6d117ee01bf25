using System;
using pbr = global::Google.Protobuf.Reflection;

namespace Protos.OS.Memory
{
    #region Enums

  /// <summary>
  /// 获取当前实域内存配置信息类型
  /// </summary>
  public enum MemoryConfigType {
    /// <summary>
    /// 默认配置类型
    /// </summary>
    [pbr::OriginalName("InitConfig")] InitConfig = 0,
    /// <summary>
    /// 自定义配置类型
    /// </summary>
    [pbr::OriginalName("CustomConfig")] CustomConfig = 1,
  }

  #endregion
}
