namespace Melmenex.Ide.Utilities.Helpers
{
    public class DownloadResult
    {
        public bool Success { get; set; }

        /// <summary>
        /// The saved file's path on success, otherwise the reason of the failure.
        /// </summary>
        public string Message { get; set; }
    }

    public enum DownloadStatus
    {
        Downloading,
        Completed,
        Failed
    }
}
