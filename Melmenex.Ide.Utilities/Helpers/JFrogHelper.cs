/*
 * Streams a file from an HTTP URL to disk, reporting progress through a callback. It returns a
 * DownloadResult whose Message is the saved path on success or the error text on failure. Every
 * failure, cancellation included, is caught and passed to Fail instead of being thrown.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Melmenex.Ide.Utilities.Helpers
{
    public static class JFrogHelper
    {
        /// <summary>
        /// Downloads <paramref name="url"/> over HTTP into the folder <paramref name="downloadPath"/>
        /// (created if missing), under the URL's last segment as file name. The callback gets the
        /// status, the progress in percent (0 to 100) and a short text.
        /// </summary>
        public static async Task<DownloadResult> DownloadAsync(string url, string downloadPath,
            Action<DownloadStatus, double, string> callback, CancellationToken cancellationToken = default)
        {
            try
            {
                Directory.CreateDirectory(downloadPath);
                // The file name is the URL's last segment, and File.Create below overwrites any
                // existing file of that name.
                string filePath = Path.Combine(downloadPath, Path.GetFileName(url));

                using (var client = new HttpClient())
                using (var response = await client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false))
                {
                    if (!response.IsSuccessStatusCode)
                    {
                        // A non-success status fails before any file is created, for example with
                        // "404 Not Found".
                        return Fail(callback, $"{(int)response.StatusCode} {response.ReasonPhrase}");
                    }

                    // Without a Content-Length header, total is 0; progress then stays 0 and the
                    // text shows 0 KB as the total.
                    long total = response.Content.Headers.ContentLength ?? 0;
                    long done = 0;
                    var buffer = new byte[81920];

                    using (var source = await response.Content.ReadAsStreamAsync().ConfigureAwait(false))
                    using (var target = File.Create(filePath))
                    {
                        int read;
                        while ((read = await source.ReadAsync(buffer, 0, buffer.Length, cancellationToken).ConfigureAwait(false)) > 0)
                        {
                            await target.WriteAsync(buffer, 0, read, cancellationToken).ConfigureAwait(false);
                            done += read;
                            // Example: with a total of 2,097,152 bytes and a first chunk of
                            // 81,920, progress is 3.90625 and the text is "80 KB / 2048 KB".
                            callback?.Invoke(DownloadStatus.Downloading, total > 0 ? done * 100.0 / total : 0,
                                $"{done / 1024} KB / {total / 1024} KB");
                        }
                    }
                }

                callback?.Invoke(DownloadStatus.Completed, 100, filePath);
                return new DownloadResult { Success = true, Message = filePath };
            }
            catch (Exception ex)
            {
                // A cancelled or broken transfer leaves the partly written file in place.
                return Fail(callback, ex.Message);
            }
        }

        private static DownloadResult Fail(Action<DownloadStatus, double, string> callback, string message)
        {
            callback?.Invoke(DownloadStatus.Failed, 0, message);
            return new DownloadResult { Success = false, Message = message };
        }
    }
}
