namespace Melmenex.Ide.DeviceManager.CpuCoreDistribution.Properties {
    /// <summary>
    ///   一个强类型的资源类，用于查找本地化的字符串等。
    /// </summary>
    // 此类是由 StronglyTypedResourceBuilder
    // 类通过类似于 ResGen 或 Visual Studio 的工具自动生成的。
    // 若要添加或移除成员，请编辑 .ResX 文件，然后重新运行 ResGen
    // (以 /str 作为命令选项)，或重新生成 VS 项目。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "17.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        /// <summary>
        ///   返回此类使用的缓存的 ResourceManager 实例。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Melmenex.Ide.DeviceManager.CpuCoreDistribution.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   使用此强类型资源类，为所有资源查找
        ///   重写当前线程的 CurrentUICulture 属性。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        /// <summary>
        ///   查找类似 当前系统CPU核心数：共 {0} 个，能够分配的核心数量：{1} 个 的本地化字符串。
        /// </summary>
        public static string AllocableCPU {
            get {
                return ResourceManager.GetString("AllocableCPU", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 检查是否分配 的本地化字符串。
        /// </summary>
        public static string CheckAllocation {
            get {
                return ResourceManager.GetString("CheckAllocation", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 正在检查内核状态，请稍等... 的本地化字符串。
        /// </summary>
        public static string CheckKernelStatus {
            get {
                return ResourceManager.GetString("CheckKernelStatus", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 切分核心成功，确定是否重新启动成功? 的本地化字符串。
        /// </summary>
        public static string CoreSuccess {
            get {
                return ResourceManager.GetString("CoreSuccess", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 CPUCore分配 的本地化字符串。
        /// </summary>
        public static string CpuCoreManagement {
            get {
                return ResourceManager.GetString("CpuCoreManagement", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 CPU核心 的本地化字符串。
        /// </summary>
        public static string CPUCores {
            get {
                return ResourceManager.GetString("CPUCores", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 CPU型号 的本地化字符串。
        /// </summary>
        public static string CPUModel {
            get {
                return ResourceManager.GetString("CPUModel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 分配核心 的本地化字符串。
        /// </summary>
        public static string DistributeCore {
            get {
                return ResourceManager.GetString("DistributeCore", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 分配已选核心至实时域与非实时域 的本地化字符串。
        /// </summary>
        public static string DistributeCoreDescription {
            get {
                return ResourceManager.GetString("DistributeCoreDescription", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 文件错误 的本地化字符串。
        /// </summary>
        public static string ErrFile {
            get {
                return ResourceManager.GetString("ErrFile", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 参数错误 的本地化字符串。
        /// </summary>
        public static string ErrParameter {
            get {
                return ResourceManager.GetString("ErrParameter", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 功能列表 的本地化字符串。
        /// </summary>
        public static string FunctionList {
            get {
                return ResourceManager.GetString("FunctionList", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 链路错误 的本地化字符串。
        /// </summary>
        public static string LinkError {
            get {
                return ResourceManager.GetString("LinkError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 非实时域 的本地化字符串。
        /// </summary>
        public static string NonRealTimeDomain {
            get {
                return ResourceManager.GetString("NonRealTimeDomain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 当前实时域顺序没有分配成功 的本地化字符串。
        /// </summary>
        public static string NotSeparable {
            get {
                return ResourceManager.GetString("NotSeparable", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 实时域 的本地化字符串。
        /// </summary>
        public static string RealTimeDomain {
            get {
                return ResourceManager.GetString("RealTimeDomain", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 刷新 的本地化字符串。
        /// </summary>
        public static string Refresh {
            get {
                return ResourceManager.GetString("Refresh", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 正在重新启动机器... 的本地化字符串。
        /// </summary>
        public static string RestartingMachine {
            get {
                return ResourceManager.GetString("RestartingMachine", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 分配核心 的本地化字符串。
        /// </summary>
        public static string Software {
            get {
                return ResourceManager.GetString("Software", resourceCulture);
            }
        }
        
        /// <summary>
        ///   查找类似 核心绑定错误 的本地化字符串。
        /// </summary>
        public static string UnisolateCpu {
            get {
                return ResourceManager.GetString("UnisolateCpu", resourceCulture);
            }
        }
    }
}
