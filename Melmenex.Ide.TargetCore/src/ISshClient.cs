using System;

namespace Melmenex.Ide.TargetCore
{
    /// <summary>
    /// 面相对象的SSH协议客户端接口
    /// </summary>
    public interface ISshClient : IDisposable
    {
        /// <summary>
        /// Must be called before Connect. RunCommand returns standard output and passes error
        /// output through the out parameter.
        /// </summary>
        void Initialize(string host, int port, string username, string password);

        /// <summary>
        /// 连接目标机
        /// </summary>
        void Connect();

        /// <summary>
        /// 目标机执行命令
        /// </summary>
        /// <param name="commandText">命令文本</param>        
        string RunCommand(string commandText, out string error);

        /// <summary>
        /// 与目标机断开连接
        /// </summary>
        void Disconnect();
    }
}
