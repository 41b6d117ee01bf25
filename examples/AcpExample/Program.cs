// The ACP library in short: connect to a device, write a PLC variable and read it back.
// Start the device stand-in first (see README); the device id is the device's IP plus ".1.1".
using System;
using melmenex.acpsharp.acp;
using melmenex.acpsharp.acp.native;
using melmenex.acpsharp.plcopen;

namespace AcpExample
{
    internal static class Program
    {
        private static int Main(string[] args)
        {
            string deviceId = args.Length > 0 ? args[0] : "127.0.0.1.1.1";
            const string name = "Application.PLC_PRG.Var2";
            try
            {
                using var client = new AcpClient(deviceId);
                Console.WriteLine($"{deviceId}: {client.GetConnState()}");

                var code = client.WriteVar(name, new INT(1234), out var error);
                Console.WriteLine($"write {name} = 1234: {code} {error}");

                var value = new INT();
                code = client.ReadVar(name, value, out error);
                Console.WriteLine($"read {name}: {code} {error} -> {value.Value}");
                return code == ACPNativeMethods.AcpErrorCode.ACP_ERR_SUCCESS && value.Value == 1234 ? 0 : 1;
            }
            catch (Exception e)
            {
                Console.Error.WriteLine(e.Message);
                return 1;
            }
        }
    }
}
