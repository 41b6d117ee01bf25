/*
 * Loads the native ACP library for the current platform when the type is first used, binds its
 * exported functions to delegate fields, and wraps the most used ones in methods that turn native
 * status values into AcpErrorCode. The static constructor picks the library path, DynamicCDll
 * loads it and GetFunction resolves each export, so every public delegate field is set before any
 * other member can run. The wrappers call AcpInit themselves before native calls that need the
 * library initialized. A typical client creates a handle with acp_client_init_net, then passes it
 * to the request/response, router-event and loop wrappers. Device scanning keeps its consumer,
 * seen-address set and lock in static fields, so starting a new scan of the same flavor clears
 * what the previous one recorded.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Runtime.InteropServices;
using melmenex.acpsharp.Properties;
using static melmenex.acpsharp.acp.native.ACPNativeMethods;

namespace melmenex.acpsharp.acp.native
{
    public static class ACPNativeMethods
    {
        /// <summary>
        /// PlatformID values Win32S through WinCE are 0 to 3, so any of them counts as Windows;
        /// Unix, MacOSX and every later value select the Linux library.
        /// </summary>
        private static readonly bool _isWin = System.Environment.OSVersion.Platform <= PlatformID.WinCE;
        /// <summary>
        /// Only consulted on Windows, to choose between the x64 and x86 library; every non-Windows
        /// process loads the linux-x64 path.
        /// </summary>
        private static readonly bool _isBit64 = Environment.Is64BitProcess;
        /// <summary>
        /// Guards AcpInit so libacp_init runs once per process; nothing here resets it to false.
        /// </summary>
        private static bool isInit = false;
        /// <summary>
        /// These paths are relative; DynamicCDll resolves them against the assembly folder and the
        /// application base folder.
        /// </summary>
        private const string ExternalDll_Linux64 = "runtimes/linux-x64/native/liblibacp.so";
        private const string ExternalDll_Win64 = "runtimes\\win-x64\\native\\libacp.dll";
        private const string ExternalDll_Win32 = "runtimes\\win-x86\\native\\libacp.dll";

        #region 接收设备扫描数据结构体

        /// <summary>
        /// Consumer for the obsolete scan; replaced on each call of acp_ScanDeviceEventAsync and
        /// invoked only for an IP address not yet in devices.
        /// </summary>
        private static Action<ACPNativeMethods.AcpDevice> _callback;
        /// <summary>
        /// Device IP strings already reported during the current obsolete scan, used to drop
        /// repeated announcements of the same device.
        /// </summary>
        private static readonly HashSet<string> devices = new HashSet<string>();
        /// <summary>
        /// Kept in a static readonly field so the delegate handed to native code stays reachable
        /// for the life of the process; a delegate created inline at the call could be collected
        /// while native code still holds its function pointer.
        /// </summary>
        private static readonly ACPNativeMethods.AcpDeviceScanCallback callbackscan_call = new ACPNativeMethods.AcpDeviceScanCallback(DeviceScanCallback_call);
        private readonly static object deviceListLock = new object();
        /// <summary>
        /// Same roles as the three fields above, but for ScanDevicesAsync, so the two scan flavors
        /// keep separate sets, locks and consumers.
        /// </summary>
        private static Action<ACPNativeMethods.AcpDevice> _asyncCallback;
        private static readonly HashSet<string> asyncDevices = new HashSet<string>();
        private static readonly ACPNativeMethods.AcpDeviceScanCallback asyncCallbackscan_call = new ACPNativeMethods.AcpDeviceScanCallback(AsyncDeviceScanCallback_call);
        private readonly static object asyncDeviceListLock = new object();

        #endregion

        /// <summary>
        /// Native module handle from LoadLibrary or dlopen; GetFunction reads it, so it must be
        /// non-zero before any export is bound.
        /// </summary>
        private static IntPtr hLibrary;

        /// <summary>
        /// Runs before the first access to any member of the class; an exception thrown here for a
        /// missing library or export surfaces as a TypeInitializationException and leaves the class
        /// unusable for the rest of the process.
        /// </summary>
        static ACPNativeMethods()
        {
            DynamicCDll(!_isWin ? ExternalDll_Linux64 : _isBit64 ? ExternalDll_Win64 : ExternalDll_Win32);
        }

        #region Windows

        /// <summary>
        /// Windows loader entry points, used only when _isWin is true.
        /// </summary>
        [DllImport("kernel32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern IntPtr LoadLibrary(string lpFileName);

        [DllImport("kernel32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern bool SetDllDirectory(string lpPathName);

        [DllImport("kernel32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern bool FreeLibrary(IntPtr hModule);

        [DllImport("kernel32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern IntPtr GetProcAddress(IntPtr hModule, string lpProcName);

        #endregion

        #region linux

        /// <summary>
        /// Linux loader entry points from libdl, used only when _isWin is false.
        /// </summary>
        [DllImport("libdl.so.2", CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern IntPtr dlopen(string filename, int flags);

        [DllImport("libdl.so.2", CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern int dlclose(IntPtr handle);

        [DllImport("libdl.so.2", CharSet = CharSet.Ansi, SetLastError = true)]
        private static extern IntPtr dlsym(IntPtr handle, string symbol);

        #endregion

        #region define native methods interface for ACP SDK

        /// <summary>
        /// Every delegate field below is null until DynamicCDll binds it; the static constructor
        /// does that before any caller can reach them.
        /// </summary>
        public static LibAcpInitDelegate libacp_init;

        public static libacp_versionDelegate libacp_version;

        public static libacp_makeAcpDeviceIddelegate libacp_makeAcpDeviceId;

        public static libacp_makeAcpDeviceAddrdelegate libacp_makeAcpDeviceAddr;

        public static libacp_createInstanceExdelegate libacp_createInstanceEx;

        public static libacp_createInstancedelegate libacp_createInstance;

        public static libacp_createInstanceV2delegate libacp_createInstanceV2;

        public static libacp_sync_senddelegate libacp_sync_send;

        public static libacp_sync_recvdelegate libacp_sync_recv;

        public static libacp__registerRouterEventdelegate libacp__registerRouterEvent;

        public static libacp__unregisterRouterEventdelegate libacp__unregisterRouterEvent;

        public static libacp_loop_startdelegate libacp_loop_start;

        public static libacp_reconnect_delay_setdelegate libacp_reconnect_delay_set;

        public static libacp_get_errnodelegate libacp_get_errno;

        public static libacp_strerrordelegate libacp_strerror;

        public static libacp_publishdelegate libacp_publish;

        public static libacp_subscribedelagate libacp_subscribe;

        public static libacp_unsubscribedelagate libacp_unsubscribe;

        public static libacp_releaseInstancedelagate libacp_releaseInstance;

        public static libacp_destorydelagate libacp_destory;

        public static libacp_registerAcpScanEventDelegate libacp_registerAcpScanEvent;

        public static libacp_startAcpScanDelegate libacp_startAcpScan;

        public static libacp_stopAcpScanDelegate libacp_stopAcpScan;

        public static AcpFileTransferdelagate AcpFileTransfer;

        /// <summary>
        /// The libacpcmp_* fields and libacp_loop_stop are bound only on non-Windows, so they stay
        /// null on Windows and invoking them there throws.
        /// </summary>
        public static libacpcmp_initDelegate libacpcmp_init;

        public static libacpcmp_registerDelegate libacpcmp_register;

        public static libacpcmp_addrouterDelegate libacpcmp_addrouter;

        public static libacpcmp_loop_startDelegate libacpcmp_loop_start;

        public static libacp_loop_stopDelegate libacp_loop_stop;

        public static libacpcmp_publishDelegate libacpcmp_publish;

        public static libacpcmp_subscribeDelegate libacpcmp_subscribe;

        public static libacpcmp_unsubscribeDelegate libacpcmp_unsubscribe;

        public static libacpcmp_destoryDelegate libacpcmp_destory;

        public static libacpcmp_finitDelegate libacpcmp_finit;

        public static libacpcmp_sendDelegate libacpcmp_send;

        public static libacpcmp_get_errnoDelegate libacpcmp_get_errno;

        #endregion

        /// <summary>
        /// Calls libacp_init only the first time; later calls do nothing.
        /// </summary>
        public static void AcpInit()
        {
            if (!isInit)
            {
                libacp_init();
                isInit = true;
            }
        }

        /// <summary>
        /// Builds the native connection configuration for connectionType, copies it into unmanaged
        /// memory and creates a client instance from it, returning the native handle or throwing.
        /// The callback is marshaled as a function pointer, so the caller must keep that delegate
        /// referenced for as long as the connection can report through it.
        /// </summary>
        public static IntPtr acp_client_init_net(string deviceID, ConnectionType connectionType, AcpConnCallback callback)
        {
            AcpDeviceId devId = new ACPNativeMethods.AcpDeviceId();

            AcpInit();

            // The device id is derived from the string for every connection type, but only the TCP
            // configuration carries it.
            libacp_makeAcpDeviceId(deviceID, ref devId);

            object obj;

            switch (connectionType)
            {
                // With Pack = 1 the TCP config is the 6-byte device id followed by the callback
                // pointer and the context; in a 64-bit process that is 6 + 8 + 8 = 22 bytes.
                case ConnectionType.TCP:
                    obj = new ACPNativeMethods.ACP_TCP_CFG()
                    {
                        deviceId = devId,
                        conncfg = new ACP_CONN_CFG()
                        {
                            connCallback = callback,
                            lpContext = IntPtr.Zero,
                        }
                    };
                    break;

                // UDP is rejected before any unmanaged memory is allocated.
                case ConnectionType.UDP:
                    throw new Exception(string.Format(Resources.NotSupportConnectionMode, connectionType));

                case ConnectionType.LinuxSharedMemory:
                    obj = new ACPNativeMethods.ACP_CONN_CFG()
                    {
                        connCallback = callback,
                        lpContext = IntPtr.Zero
                    };
                    break;

                case ConnectionType.DualsSharedMemory:
                    // Group 0 and a maximum packet size of 10 * 1024 * 1024 = 10485760 bytes are
                    // fixed here; the struct is 4 + 4 + 8 + 8 = 24 bytes in a 64-bit process.
                    obj = new ACPNativeMethods.ACP_IVSHM_CFG()
                    {
                        nGroupIndex = 0,
                        nMaxPacketSize = 10 * 1024 * 1024,
                        conncfg = new ACP_CONN_CFG()
                        {
                            connCallback = callback,
                            lpContext = IntPtr.Zero
                        }
                    };
                    break;

                case ConnectionType.UnixDomainSocket:
                    obj = new ACPNativeMethods.ACP_CONN_CFG()
                    {
                        connCallback = callback,
                        lpContext = IntPtr.Zero
                    };
                    break;

                // Any value outside the enum members lands here.
                default:
                    throw new Exception(string.Format("Not Support {0} Connection Type", connectionType));
            }

            IntPtr handler;

            IntPtr intPtr = IntPtr.Zero;

            try
            {
                // Marshal.SizeOf on the boxed struct gives its unmanaged size, which serves as
                // both the allocation size and the size passed to native code, so the two cannot
                // disagree.
                intPtr = Marshal.AllocHGlobal(Marshal.SizeOf(obj));
                Marshal.StructureToPtr(obj, intPtr, false);
                // The enum value is passed as the native connection type number, so TCP is 0 and
                // UnixDomainSocket is 4; the 1000 is the creation timeout in milliseconds.
                handler = libacp_createInstanceV2((int)connectionType, intPtr, Marshal.SizeOf(obj), 1000);
                if (handler == IntPtr.Zero)
                {
                    // The message is built from the native errno before the finally block frees
                    // the buffer.
                    throw new Exception(string.Format("Failed to connect: {0}", (ACPNativeMethods.AcpErrorCode)libacp_get_errno()));
                }
            }
            finally
            {
                // Runs on success and on every failure path, so the unmanaged copy of the config
                // is released as soon as createInstanceV2 returns and is only valid during that
                // call.
                if (intPtr != IntPtr.Zero)
                    Marshal.FreeHGlobal(intPtr);
            }
            return handler;
        }

        /// <summary>
        /// Sends one request and then waits for its reply on the same handle. On entry recvlen is
        /// the capacity of recv; on success it becomes the byte count native code returned, for
        /// example 1024 in and 40 out. A negative result from either step returns the code from
        /// libacp_get_errno and leaves recvlen unchanged.
        /// </summary>
        public unsafe static AcpErrorCode acp_client_call_net(IntPtr handler, ushort port, uint IdGroup, uint IdOffset, byte* req, int reqlen, byte* recv, ref int recvlen, int reqtimeoutMs, int recvtimeoutMs)
        {
            if (libacp_sync_send(handler, port, IdGroup, IdOffset, req, reqlen, reqtimeoutMs) < 0)
                return getError_Win();

            // The address of the local port copy is passed, so whatever native code writes there
            // is not visible to the caller.
            int num = libacp_sync_recv(handler, &port, recv, recvlen, recvtimeoutMs);
            if (num < 0)
                return getError_Win();

            recvlen = num;
            return AcpErrorCode.ACP_ERR_SUCCESS;
        }

        /// <summary>
        /// Send-only variant: no reply is read, and any non-negative native result counts as
        /// success.
        /// </summary>
        public unsafe static AcpErrorCode acp_client_subcall_net(IntPtr handler, ushort port, uint IdGroup, uint IdOffset, byte* req, int reqlen, int reqtimeoutMs)
        {
            if (libacp_sync_send(handler, port, IdGroup, IdOffset, req, reqlen, reqtimeoutMs) >= 0)
                return AcpErrorCode.ACP_ERR_SUCCESS;
            else
                return getError_Win();
        }

        /// <summary>
        /// windows server file transfer api
        /// </summary>
        /// <param name="deviceId"></param>
        /// <param name="port"></param>
        /// <param name="indexGroup"></param>
        /// <param name="indexOffset"></param>
        /// <param name="szFileFullPath"></param>
        /// <param name="szDstDir"></param>
        /// <param name="callback"></param>
        /// <param name="lpContext"></param>
        /// <param name="transferId"></param>
        /// <returns></returns>
        public static AcpErrorCode ACPFileTransfer(
            string deviceId,
            ushort port,
            uint indexGroup,
            uint indexOffset,
            string szFileFullPath,
            string szDstDir,
            FileTransferCallback callback,
            IntPtr lpContext,
            out uint transferId)
        {
            // Turns the device id string and port into an AcpDeviceAddr, then starts a transfer.
            // Native code signals failure with id 0, in which case transferId is 0 and the error
            // comes from libacp_get_errno. The callback is handed to native code for progress
            // reports, so the caller must keep it referenced while the transfer runs.
            AcpDeviceAddr addr = new ACPNativeMethods.AcpDeviceAddr();
            AcpInit();
            libacp_makeAcpDeviceAddr(deviceId, port, ref addr);
            uint id = AcpFileTransfer(addr, indexGroup, indexOffset, szFileFullPath, szDstDir, callback, lpContext);
            if (id == 0)
            {
                transferId = 0;
                return getError_Win();
            }
            transferId = id;
            return AcpErrorCode.ACP_ERR_SUCCESS;
        }

        public static AcpErrorCode libacp__registerRouterEvent_net(IntPtr handler, pfnRegisetrRouterEvent callback)
        {
            // Ports.SubPort (601) is fixed here and has to match the port used in the unregister method
            // below. The callback is handed to native code, so the caller must keep that delegate
            // referenced until it is unregistered.
            if (libacp__registerRouterEvent(handler, Ports.SubPort, callback, IntPtr.Zero) == 0)
                return AcpErrorCode.ACP_ERR_SUCCESS;
            else
                return getError_Win();
        }

        /// <summary>
        /// Unregisters Ports.SubPort, the same port fixed in the register wrapper; a return of 0 is
        /// success, and anything else reads libacp_get_errno.
        /// </summary>
        public static AcpErrorCode libacp__unregisterRouterEvent_net(IntPtr handler)
        {
            if (libacp__unregisterRouterEvent(handler, Ports.SubPort) == 0)
                return AcpErrorCode.ACP_ERR_SUCCESS;
            else
                return getError_Win();
        }

        /// <summary>
        /// Returns success only when libacp_loop_start returns 0.
        /// </summary>
        public static AcpErrorCode libacp_loop_start_net(IntPtr handler)
        {
            if (libacp_loop_start(handler) == 0)
                return AcpErrorCode.ACP_ERR_SUCCESS;
            else
                return getError_Win();
        }

        /// <summary>
        /// Polls every 500 ms and stops once timeoutSeconds have passed without the device count
        /// growing. With the default 5 and devices found at about 1 s and 2 s, the scan ends around
        /// 7 to 7.5 s; if nothing is found it ends after about 5 s.
        /// </summary>
        [Obsolete]
        public static async Task acp_ScanDeviceEventAsync(Action<ACPNativeMethods.AcpDevice> callback, int timeoutSeconds = 5)
        {
            // Clearing first means addresses reported in an earlier scan are reported again.
            devices.Clear();
            AcpInit();
            _callback = callback;
            // The static delegate field is registered rather than a new delegate, so native code
            // keeps calling a live object.
            ACPNativeMethods.libacp_registerAcpScanEvent(callbackscan_call, IntPtr.Zero);
            ACPNativeMethods.libacp_startAcpScan();
            int lastDeviceCount = 0;
            DateTime lastChangeTime = DateTime.Now;
            TimeSpan timeSinceLastChange;
            do
            {
                await Task.Delay(500);
                int currentDeviceCount = devices.Count;
                if (currentDeviceCount > lastDeviceCount)
                {
                    lastDeviceCount = currentDeviceCount;
                    lastChangeTime = DateTime.Now;
                }
                timeSinceLastChange = DateTime.Now - lastChangeTime;

            } while (timeSinceLastChange.TotalSeconds < timeoutSeconds);
            ACPNativeMethods.libacp_stopAcpScan();
        }

        /// <summary>
        /// Called from native code for each announcement. The lock makes the add-and-notify step
        /// atomic, so two announcements of one IP yield a single callback and consumer calls never
        /// overlap.
        /// </summary>
        private static void DeviceScanCallback_call(AcpDevice device, IntPtr context)
        {
            lock (deviceListLock)
            {
                if (devices.Add(device.szDeviceIp))
                {
                    _callback(device);
                }
            }
        }

        /// <summary>
        /// seconds is converted to milliseconds for CancelAfter, so 3 requests cancellation after
        /// 3000 ms and 0 requests it immediately, stopping the scan at the first check.
        /// </summary>
        public static async Task ScanDevicesAsync(Action<AcpDevice> callback, int seconds)
        {
            CancellationTokenSource ctoken = new CancellationTokenSource();
            ctoken.CancelAfter(seconds * 1000);
            await ScanDevicesAsync(callback, ctoken.Token);
        }

        /// <summary>
        /// Runs until the token is cancelled. The token is checked every 500 ms, so
        /// libacp_stopAcpScan follows cancellation by at most about half a second. Cancellation
        /// ends the task normally instead of throwing, and a token that is never cancelled keeps
        /// the scan running.
        /// </summary>
        public static async Task ScanDevicesAsync(Action<AcpDevice> callback, CancellationToken cancellationToken)
        {
            // Starting a new scan forgets the addresses from the previous one, so they are
            // reported again.
            asyncDevices.Clear();
            AcpInit();
            _asyncCallback = callback;
            libacp_registerAcpScanEvent(asyncCallbackscan_call, IntPtr.Zero);
            libacp_startAcpScan();
            while (true)
            {
                if (cancellationToken.IsCancellationRequested)
                {
                    libacp_stopAcpScan();
                    break;
                }
                await Task.Delay(500);
            }
        }

        /// <summary>
        /// Same deduplicate-under-lock scheme as DeviceScanCallback_call, using the async set, lock
        /// and consumer.
        /// </summary>
        private static void AsyncDeviceScanCallback_call(AcpDevice deviceAddr, IntPtr context)
        {
            lock (asyncDeviceListLock)
            {
                if (asyncDevices.Add(deviceAddr.szDeviceIp))
                {
                    _asyncCallback(deviceAddr);
                }
            }
        }

        /// <summary>
        /// windows返回码解析
        /// </summary>
        /// <returns></returns>
        public static AcpErrorCode getError_Win()
        {
            // Used by every wrapper above on both platforms; the native errno is cast straight
            // into the enum, so its values must match the enum members.
            return (AcpErrorCode)libacp_get_errno();
        }

        /// <summary>
        /// linux返回码解析
        /// </summary>
        public static AcpErrorCode getError_Linux()
        {
            // libacpcmp_get_errno is bound only on non-Windows, so this works only there.
            return (AcpErrorCode)libacpcmp_get_errno();
        }

        /// <summary>
        /// Looks up a resource string keyed by the enum member name in Resources.Culture. For
        /// ACP_ERR_CONN_TIMEOUT the key is "ACP_ERR_CONN_TIMEOUT"; a value with no member, such as
        /// 5000, has the ToString "5000", finds no resource and yields the unknown-code text
        /// followed by ": 5000".
        /// </summary>
        public static string GetError(AcpErrorCode errorCode)
        {
            return Resources.ResourceManager.GetString(errorCode.ToString(), Resources.Culture) ?? $"{Resources.UnknownErrorCode}: {errorCode}";
        }

        /// <summary>
        /// Loads the library and binds every export to its delegate field; a missing library or any
        /// missing export throws. Calling it again reloads the library and rebinds all fields.
        /// </summary>
        public static void DynamicCDll(string dllPath)
        {
            if (_isWin)
            {
                // The relative path is tried first through the normal Windows DLL search order.
                hLibrary = LoadLibrary(dllPath);
                if (hLibrary == IntPtr.Zero)
                {
                    // 尝试从程序集所在目录加载
                    string fullPath = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), dllPath));
                    // The assembly folder is preferred, and the application base folder is used
                    // only when the file is absent there.
                    if (!File.Exists(fullPath))
                    {
                        // 尝试从应用程序基目录加载
                        fullPath = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, dllPath));
                    }
                    if (File.Exists(fullPath))
                    {
                        // Adding the library's folder to the DLL search path lets libraries that
                        // libacp.dll depends on, placed next to it, be found when it loads.
                        SetDllDirectory(Path.GetDirectoryName(fullPath));
                        hLibrary = LoadLibrary(fullPath);
                    }
                }
            }
            else
            {
                // Unlike the Windows branch, there is no attempt with the bare relative path; only
                // the two absolute candidates are tried.
                string fullPath = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), dllPath));
                if (!File.Exists(fullPath))
                {
                    // 尝试从应用程序基目录加载
                    fullPath = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, dllPath));
                }
                if (File.Exists(fullPath))
                {
                    // RTLD_NOW resolves all undefined symbols before dlopen returns, so a missing
                    // dependency fails here rather than at a later call.
                    hLibrary = dlopen(fullPath, 0x0002); // RTLD_NOW = 0x0002
                }
            }

            // Reached with zero when neither candidate file exists or the loader rejects the file.
            if (hLibrary == IntPtr.Zero)
            {
                // 处理加载失败的情况
                throw new Exception("Failed to load dll: " + dllPath);
            }

            // Each lookup throws on a missing export, so a library lacking any of these names
            // fails the whole load.
            libacp_init = GetFunction<LibAcpInitDelegate>("libacp_init");

            libacp_version = GetFunction<libacp_versionDelegate>("libacp_version");

            libacp_makeAcpDeviceAddr = GetFunction<libacp_makeAcpDeviceAddrdelegate>("libacp_makeAcpDeviceAddr");

            libacp_makeAcpDeviceId = GetFunction<libacp_makeAcpDeviceIddelegate>("libacp_makeAcpDeviceId");

            libacp_createInstanceEx = GetFunction<libacp_createInstanceExdelegate>("libacp_createInstanceEx");

            libacp_createInstance = GetFunction<libacp_createInstancedelegate>("libacp_createInstance");

            libacp_createInstanceV2 = GetFunction<libacp_createInstanceV2delegate>("libacp_createInstanceV2");

            libacp_sync_send = GetFunction<libacp_sync_senddelegate>("libacp_sync_send");

            libacp_sync_recv = GetFunction<libacp_sync_recvdelegate>("libacp_sync_recv");

            libacp__registerRouterEvent = GetFunction<libacp__registerRouterEventdelegate>("libacp__registerRouterEvent");

            libacp__unregisterRouterEvent = GetFunction<libacp__unregisterRouterEventdelegate>("libacp__unregisterRouterEvent");

            libacp_loop_start = GetFunction<libacp_loop_startdelegate>("libacp_loop_start");

            libacp_reconnect_delay_set = GetFunction<libacp_reconnect_delay_setdelegate>("libacp_reconnect_delay_set");

            libacp_get_errno = GetFunction<libacp_get_errnodelegate>("libacp_get_errno");

            libacp_strerror = GetFunction<libacp_strerrordelegate>("libacp_strerror");

            libacp_publish = GetFunction<libacp_publishdelegate>("libacp_publish");

            libacp_subscribe = GetFunction<libacp_subscribedelagate>("libacp_subscribe");

            libacp_unsubscribe = GetFunction<libacp_unsubscribedelagate>("libacp_unsubscribe");

            libacp_releaseInstance = GetFunction<libacp_releaseInstancedelagate>("libacp_releaseInstance");

            libacp_destory = GetFunction<libacp_destorydelagate>("libacp_destory");

            libacp_registerAcpScanEvent = GetFunction<libacp_registerAcpScanEventDelegate>("libacp_registerAcpScanEvent");

            libacp_startAcpScan = GetFunction<libacp_startAcpScanDelegate>("libacp_startAcpScan");

            libacp_stopAcpScan = GetFunction<libacp_stopAcpScanDelegate>("libacp_stopAcpScan");

            AcpFileTransfer = GetFunction<AcpFileTransferdelagate>("AcpFileTransfer");

            // The component functions are looked up only on non-Windows, so a Windows library
            // without them still loads.
            if (!_isWin)
            {
                libacpcmp_init = GetFunction<libacpcmp_initDelegate>("libacpcmp_init");

                libacpcmp_register = GetFunction<libacpcmp_registerDelegate>("libacpcmp_register");

                libacpcmp_addrouter = GetFunction<libacpcmp_addrouterDelegate>("libacpcmp_addrouter");

                libacpcmp_loop_start = GetFunction<libacpcmp_loop_startDelegate>("libacpcmp_loop_start");

                libacp_loop_stop = GetFunction<libacp_loop_stopDelegate>("libacp_loop_stop");

                libacpcmp_publish = GetFunction<libacpcmp_publishDelegate>("libacpcmp_publish");

                libacpcmp_subscribe = GetFunction<libacpcmp_subscribeDelegate>("libacpcmp_subscribe");

                libacpcmp_unsubscribe = GetFunction<libacpcmp_unsubscribeDelegate>("libacpcmp_unsubscribe");

                libacpcmp_destory = GetFunction<libacpcmp_destoryDelegate>("libacpcmp_destory");

                libacpcmp_finit = GetFunction<libacpcmp_finitDelegate>("libacpcmp_finit");

                libacpcmp_send = GetFunction<libacpcmp_sendDelegate>("libacpcmp_send");

                libacpcmp_get_errno = GetFunction<libacpcmp_get_errnoDelegate>("libacpcmp_get_errno");
            }
        }

        /// <summary>
        /// Resolves functionName in hLibrary with the platform's lookup and wraps the address in a
        /// delegate of type T. T must be one of the delegate types below so that the calling
        /// convention and parameter marshaling match the export.
        /// </summary>
        private static T GetFunction<T>(string functionName)
        {
            IntPtr ptr = _isWin ? GetProcAddress(hLibrary, functionName) : dlsym(hLibrary, functionName);

            if (ptr == IntPtr.Zero)
            {
                // 处理函数未找到的情况
                throw new Exception("Failed to get function address for: " + functionName);
            }

            return Marshal.GetDelegateForFunctionPointer<T>(ptr);
        }

        #region native methods delegates
        /// <summary>
        /// Every native entry point below uses the C calling convention; a mismatch would corrupt
        /// the stack on 32-bit Windows.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int LibAcpInitDelegate();

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int libacp_versionDelegate(out int major, out int minor, out int patch);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int libacp_makeAcpDeviceIddelegate(string szHost, ref AcpDeviceId acpDeviceId);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int libacp_makeAcpDeviceAddrdelegate(string szHost, ushort port, ref AcpDeviceAddr acpDeviceAddr);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate IntPtr libacp_createInstanceExdelegate(ref AcpDeviceId acpDeviceId, ConnectionType type, int timeoutms, AcpConnCallback callback, IntPtr lpContext);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate IntPtr libacp_createInstancedelegate(ref AcpDeviceId acpDeviceId, int int1);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate IntPtr libacp_createInstanceV2delegate(int conntype, IntPtr lpInBuffer, int nInBufferSize, int timeoutms);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public unsafe delegate int libacp_sync_senddelegate(IntPtr handler, ushort port, uint IdGroup, uint IdOffset, byte* reqData, int reqLen, int timeoutMs);

        /// <summary>
        /// port is passed by pointer, so native code can write to it.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public unsafe delegate int libacp_sync_recvdelegate(IntPtr handler, ushort* port, byte* recv, int recvLen, int timeoutMs);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int libacp__registerRouterEventdelegate(IntPtr handler, uint port, pfnRegisetrRouterEvent callback, IntPtr lpContext);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int libacp__unregisterRouterEventdelegate(IntPtr handler, uint port);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int libacp_loop_startdelegate(IntPtr DeviceAddr);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int libacp_loop_stopDelegate(IntPtr handler);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate bool libacp_reconnectdelegate(IntPtr handler, int nTimeoutMs);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int libacp_reconnect_delay_setdelegate(IntPtr handler, int nIntervalSec);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int libacp_get_errnodelegate();

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate IntPtr libacp_strerrordelegate(int acperrno);

        /// <summary>
        /// MsgRequest is passed by value, and result comes back as an out int alongside the int
        /// return.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int libacpcmp_sendDelegate(MsgRequest msgRequest, uint port, IntPtr szBuff, uint nBufLen, uint nTimeOutMs, out int result);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int libacp_publishdelegate(IntPtr handler, uint idGroup, uint idOffset, string szTopic, IntPtr data, uint dataLen);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int libacp_subscribedelagate(IntPtr handler, string szTopic, pfnSubscribeCallbackClient callback, IntPtr lpContext);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int libacp_unsubscribedelagate(IntPtr handler, string szTopic);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int libacp_releaseInstancedelagate(IntPtr handler);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int libacp_destorydelagate();

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int libacp_registerAcpScanEventDelegate(AcpDeviceScanCallback pfnCallBack, IntPtr lpContext);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int libacp_startAcpScanDelegate();

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int libacp_stopAcpScanDelegate();

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public unsafe delegate void pfnRegisetrRouterEvent(ushort port, byte* msg, UInt32 msg_len, void* lpContext);

        /// <summary>
        /// The two paths are marshaled as LPStr, and addr is passed by value rather than through a
        /// pointer.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate uint AcpFileTransferdelagate(AcpDeviceAddr addr, uint indexGroup, uint indexOffset, [MarshalAs(UnmanagedType.LPStr)] string szFileFullPath, [MarshalAs(UnmanagedType.LPStr)] string szDstDir, FileTransferCallback callback, IntPtr lpContext);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int libacpcmp_initDelegate();

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int libacpcmp_finitDelegate();

        /// <summary>
        /// pDrvInfo is passed by reference, and a status code comes back through result beside the
        /// returned IntPtr.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate IntPtr libacpcmp_registerDelegate(ref CmpDrvInfo pDrvInfo, pfnOnControlCallback onControl, IntPtr lpContext, out int result);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int libacpcmp_addrouterDelegate(IntPtr handler, uint port, pfnCmpRegisetrRouterCallback cmpCallback, IntPtr lpContext);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void pfnCmpRegisetrRouterCallback(ushort port, IntPtr data, uint len, MsgRequest msgRequest, IntPtr lpContext);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public unsafe delegate int pfnOnControlCallback(uint nCmd, byte* msg, uint msg_len, IntPtr conn, IntPtr lpContext);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int libacpcmp_loop_startDelegate(IntPtr handler);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int libacpcmp_publishDelegate(IntPtr handler, uint indexGroup, uint indexOffset, string szTopic, IntPtr data, uint dataLen);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void pfnSubscribeCallbackServer(string szTopic, uint indexGroup, uint indexOffset, IntPtr data, uint dataLen, IntPtr lpContext);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void pfnSubscribeCallbackClient(uint idGroup, uint idOffset, string szTopic, IntPtr data, uint dataLen, IntPtr lpContext);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int libacpcmp_subscribeDelegate(IntPtr handler, string szTopic, pfnSubscribeCallbackServer callback, IntPtr lpContext);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int libacpcmp_unsubscribeDelegate(IntPtr handler, string szTopic);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int libacpcmp_destoryDelegate(IntPtr handler);

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int libacpcmp_get_errnoDelegate();
        #endregion

        #region native methods struct
        /// <summary>
        /// Native errno values are cast straight into this enum, and member names double as
        /// resource keys in GetError, so values and names must stay as they are. Members after each
        /// explicit value count up by one: ACP_ERR_INVAILD_IDGROUP is 4098 and
        /// ACP_ERR_SERVER_OFFLINE is 16391, so inserting a member would shift every later value.
        /// </summary>
        public enum AcpErrorCode
        {
            ACP_ERR_SUCCESS = 0,
            ACP_ERR_CONN_SUCCESS,
            ACP_ERR_CONN_PENDING,
            ACP_ERR_NO_CONN,
            ACP_ERR_CONN_REFUSED,
            ACP_ERR_CONN_LOST,
            ACP_ERR_CONN_TIMEOUT,
            ACP_ERR_HOSTUNREACHABLE,
            ACP_ERR_AUTH_CONTINUE,
            ACP_ERR_NO_CONN_ESTABLISHED,
            ACP_ERR_SEND_TIMEOUT,
            ACP_ERR_INVALID_ACPDEVICEID = 4097,
            ACP_ERR_INVAILD_IDGROUP,
            ACP_ERR_INVAILD_IDOFFSET,
            ACP_ERR_INVAILD_DATAPACKAGE_LEN,
            ACP_ERR_INVAILD_PORT,
            ACP_ERR_PORT_UNREGISTER,
            ACP_ERR_PORT_ALREADY_REGISTER,
            ACP_ERR_MESSAGE_TIMEOUT,
            ACP_ERR_UNKNOWN_CMDID,
            ACP_ERR_UNKNOWN_TOPIC,
            ACP_ERR_NONSUPPORT_CONNPROTOCOL,
            ACP_ERR_DATAPACKAGE_TOO_SMALL,
            ACP_ERR_DATAPACKAGE_TOO_LONG,
            ACP_ERR_SERIALIZED,
            ACP_ERR_DESERIALIZED,
            ACP_ERR_HEADER_LEN_NOT_MATCH,
            ACP_ERR_SEND_ERROR,
            ACP_ERR_INVAILD_PORT_RANGE,
            ACP_ERR_MESSAGEID_NOT_MACTH,
            ACP_ERR_INVAILD_REQ_PORT,
            ACP_ERR_ILLEGAL_PARAM,
            ACP_ERR_UNKNOWN_CONNTYPE,
            ACP_ERR_IVSHM_NOT_INIT,
            ACP_ERR_UNSUPPORT_CALL,
            ACP_ERR_NOT_EXIST_VAILD_REQUEST,
            ACP_ERR_INVAILD_IVSHM_GROUP,
            ACP_ERR_SHM_CLIENT_LIMIT_EXCEEDED,
            ACP_ERR_INVAILD_CLIENT_ID,
            ACP_ERR_INVAILD_IVSHM_SEND_HANDLE,
            ACP_ERR_IVSHM_SEND_TIMEOUT,
            ACP_ERR_INVAILD_HANDLER = 8193,
            ACP_ERR_INVAILD_NETADAPTER,
            ACP_ERR_INIT_RESOURCE_ERROR,
            ACP_ERR_INVAILD_INPUT_PARAM,
            ACP_ERR_SERVER_NOT_RUNING,
            ACP_ERR_INVAILD_REQ_CMD,
            ACP_ERR_INVAILD_BUFF_LENGTH,
            ACP_ERR_NOMEMORY,
            ACP_ERR_NO_DISK_SPACE,
            ACP_ERR_FILESYSTEM_CREATEFILE_FAIL = 12288,
            ACP_ERR_FILESYSTEM_FILEOPEN_FAIL,
            ACP_ERR_FILESYSTEM_FILE_NO_EXIST,
            ACP_ERR_FILESYSTEM_FILEREAD_FAIL,
            ACP_ERR_FILESYSTEM_FILEWRITE_FAIL,
            ACP_ERR_FILESYSTEM_INVAILD_HANDLER,
            ACP_ERR_FILESYSTEM_TRANSFER_FAULT,
            ACP_ERR_CMP_UNREGISTER = 16385,
            ACP_ERR_CMP_CONN_ACPSERVER_TIMEOUT,
            ACP_ERR_CMP_ALREADY_REGISTER,
            ACP_ERR_CMP_OFFLINE,
            ACP_ERR_CMP_NAME_ILLEGAL,
            ACP_ERR_CMP_CHANNEL_NOTCONN,
            ACP_ERR_SERVER_OFFLINE
        }

        /// <summary>
        /// C语言Request
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct MsgRequest
        {
            /// <summary>
            /// With Pack = 1 there is no padding: fields start at offsets 0, 1, 3, 7, 11 and 15,
            /// with msg_conn at 19, giving 27 bytes in a 64-bit process and 23 in a 32-bit one.
            /// Only nErrorId is writable from managed code; the struct is passed by value to
            /// libacpcmp_send and to router callbacks.
            /// </summary>
            public readonly byte nStatusFlag;
            public readonly UInt16 nCmdId;
            public readonly UInt32 nInvokeId;
            public readonly UInt32 nIdGroup;
            public readonly UInt32 nIdOffset;
            public UInt32 nErrorId;
            public readonly IntPtr msg_conn;
        }

        public enum ConnectionType
        {
            /// <summary>
            /// These numbers are sent to native code as the connection type, so they must not
            /// change.
            /// </summary>
            TCP = 0,
            UDP = 1,
            LinuxSharedMemory = 2,
            DualsSharedMemory = 3,
            UnixDomainSocket = 4
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ACP_CONN_CFG
        {
            /// <summary>
            /// When the struct is copied to unmanaged memory, this delegate becomes a function
            /// pointer, followed by an opaque context pointer.
            /// </summary>
            public AcpConnCallback connCallback;
            public IntPtr lpContext;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ACP_TCP_CFG
        {
            /// <summary>
            /// The 6-byte id comes first, then the connection config, with no padding between them.
            /// </summary>
            public AcpDeviceId deviceId;
            public ACP_CONN_CFG conncfg;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ACP_IVSHM_CFG
        {
            public Int32 nGroupIndex;
            public Int32 nMaxPacketSize;
            public ACP_CONN_CFG conncfg;
        }


        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void AcpDeviceScanCallback(AcpDevice deviceInfo, IntPtr context);


        public struct AcpDevice
        {
            /// <summary>
            /// The struct has no StructLayout attribute, so the default sequential layout applies.
            /// Each ByValTStr field is a fixed inline character buffer whose size includes the
            /// terminator, so a 32-slot field holds at most 31 characters. szDeviceIp is the key
            /// the scan callbacks use to drop duplicates.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string szDeviceIp;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string szProdType;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string szMacAddr;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string szSerailNumber;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string szSn;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string szAcpDeviceId;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string szAcpVersion;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string szRteVersion;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string szMetaOsVersion;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string szHostName;
        }

        /// <summary>
        /// Stored in ACP_CONN_CFG and called by native code; deviceId arrives by reference.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void AcpConnCallback(ref AcpDeviceId deviceId, IntPtr context, int rc);

        /// <summary>
        /// Progress callback for ACPFileTransfer; it receives the device id by value and returns an
        /// int to native code.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate int FileTransferCallback(AcpDeviceId deviceId, Int32 nTransferId, float progress, Int32 err, Int32 status, IntPtr lpContext);

        public struct AcpSubRequest
        {
            /// <summary>
            /// Without Pack = 1 the default sequential packing applies: the two ushorts and the
            /// uint fill 8 bytes, so the pointer starts aligned at offset 8.
            /// </summary>
            public UInt16 requestedSampleInterval;
            public UInt16 requestedMaxSampleCount;
            public UInt32 requesedSubId;
            public IntPtr requestdUserCtx;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct AcpDeviceId
        {
            /// <summary>
            /// Marshaled as exactly 6 inline bytes, so the id occupies 6 bytes in every struct that
            /// embeds it.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
            public byte[] b;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct AcpDeviceAddr
        {
            /// <summary>
            /// The 6-byte id is followed by a 2-byte port, giving 8 bytes with no padding.
            /// </summary>
            public AcpDeviceId netId;
            public UInt16 port;
        }

        public struct CmpDrvInfo
        {
            /// <summary>
            /// Laid out as 4 + 4 + 32 = 40 bytes; szCmpName holds at most 31 characters plus the
            /// terminator. The struct is passed by reference to libacpcmp_register.
            /// </summary>
            public UInt32 dwCmpId;
            public UInt32 dwVersion;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
            public string szCmpName;
        }
        #endregion
    }
}
