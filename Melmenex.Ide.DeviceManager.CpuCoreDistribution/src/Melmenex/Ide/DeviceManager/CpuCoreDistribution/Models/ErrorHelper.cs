/*
 * Turns an error code from a device response into a localized message for the user by picking one
 * of the resource strings.
 */
using Protos.Errors;

namespace Melmenex.Ide.DeviceManager.CpuCoreDistribution.Models
{
    public class ErrorHelper
    {
        /// <summary>
        /// 获取错误信息
        /// </summary>
        /// <param name="errorCode"></param>
        /// <returns></returns>
        public static string GetErrorMessage(Errors errorCode)
        {
            // Any code not listed here, ErrOk included, falls back to the LinkError text. The
            // service checks for ErrOk before it calls this method.
            return errorCode switch
            {
                Errors.ErrParameter => Properties.Resources.ErrParameter,
                Errors.ErrFileError => Properties.Resources.ErrFile,
                Errors.ErrUnisolateBindedCpu => Properties.Resources.UnisolateCpu,
                _ => Properties.Resources.LinkError
            };
        }
    }
}
