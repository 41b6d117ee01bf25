namespace Melmenex.Ide.DeviceManager.CpuCoreDistribution.Models
{
    ///<summary>
    /// CpuCore信息
    ///</summary>
    public class CpuCoreInfo
    {
        ///<summary>
        /// Cpu编号
        ///</summary>
        public int Number { get; set; }

        ///<summary>
        /// 当前Cpu是否可用
        ///</summary>
        public bool IsAvailable { get; set; }
    }
}
