/*
 * Finds the download address of the most recently modified build of a named component in an
 * Artifactory repository. GetLatestDownloadUri builds an AQL query for that component's linux-x64
 * Release folder and passes it to GetJforgMessage. GetJforgMessage posts the query with basic
 * authentication and deserialises the JSON reply into JFrogResult. The first hit's path and file
 * name are then joined to the base address and repository. Any failure along the way yields null
 * rather than an exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using Newtonsoft.Json;

namespace Melmenex.Ide.DeviceManager.Wpf.Helpers
{
    internal static class JFrogService
    {
        private const string JFrog_Url = "http://artifacts.example:8082/artifactory";
        private const string JFrog_Repo = "si-debian-release-ecs";
        private const string JFrog_UserName = "<USERNAME>";
        private const string JFrog_PassWord = "<PASSWORD>";
        /// <summary>
        /// Endpoint that accepts an AQL query as the POST body.
        /// </summary>
        private static readonly string JFrog_Aql = $"{JFrog_Url}/api/search/aql";

        /// <summary>
        /// Returns null when the request fails, the status is not 2xx, or nothing matches; shared
        /// selects the linux-x64/shared/Release layout instead of linux-x64/Release.
        /// </summary>
        public static string GetLatestDownloadUri(string name, bool shared = false)
        {
            var aqlBody = "items.find({" +
                    "\"repo\":{\"$eq\":\"" + JFrog_Repo + "\"}," +
                    "\"path\":{\"$match\":\"sf/comm/{0}/*/linux-x64" + (shared ? "/shared" : string.Empty) + "/Release\"}" +
                    "})" +
                    ".include(\"repo\", \"path\",\"name\",\"size\",\"created\",\"modified\", \"property\")" +
                    ".sort({\"$desc\" : [\"modified\"]}).distinct(true)";
            aqlBody = aqlBody.Replace("{0}", name);

            try
            {
                JFrogResult jfrogResult = GetJforgMessage(aqlBody);
                // The query sorts by modified time, newest first, so the first entry is the latest
                // build.
                var resultFileInfo = jfrogResult?.Results?.FirstOrDefault();

                if (resultFileInfo == null)
                {
                    return null;
                }

                // For example, path sf/comm/abc/1.2/linux-x64/Release with name pkg.deb gives
                // base/si-debian-release-ecs/sf/comm/abc/1.2/linux-x64/Release/pkg.deb.
                return JFrog_Url + "/" + JFrog_Repo + "/" + resultFileInfo.Path + "/" + resultFileInfo.FileName;
            }
            catch
            {
                return null;
            }
        }

        private static JFrogResult GetJforgMessage(string body)
        {
            //发送aql
            try
            {
                using (var httpClient = new HttpClient())
                {
                    var basic = Convert.ToBase64String(Encoding.ASCII.GetBytes($"{JFrog_UserName}:{JFrog_PassWord}"));
                    httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", basic);
                    httpClient.Timeout = TimeSpan.FromMinutes(30);
                    // The same credentials are sent to the server and to any proxy.
                    httpClient.DefaultRequestHeaders.ProxyAuthorization = new AuthenticationHeaderValue("Basic", basic);
                    // Blocks the calling thread on Result until the reply arrives or the 30-minute
                    // timeout expires.
                    using (HttpResponseMessage response = httpClient.PostAsync(JFrog_Aql, new StringContent(body)).Result)
                    {
                        int statusCode = (int)response.StatusCode;
                        if (statusCode < 200 || statusCode >= 300)
                        {
                            return null;
                        }

                        return JsonConvert.DeserializeObject<JFrogResult>(response.Content.ReadAsStringAsync().Result);
                    }
                }
            }
            catch (Exception)
            {
                return null;
            }
        }
    }

    /// <summary>
    /// Matches the results array of the AQL JSON reply.
    /// </summary>
    public class JFrogResult
    {
        [JsonProperty("results")]
        public List<JFrogItem> Results { get; set; }
    }

    public class JFrogItem
    {
        [JsonProperty("path")]
        public string Path { get; set; }

        [JsonProperty("name")]
        public string FileName { get; set; }

        [JsonProperty("size")]
        public long FileSize { get; set; }

        [JsonProperty("created")]
        public string CreateTime { get; set; }

        [JsonProperty("modified")]
        public string ModifyTime { get; set; }

        [JsonProperty("properties")]
        public List<JFrogItemProperty> Properties { get; set; }
    }

    public class JFrogItemProperty
    {
        [JsonProperty("key")]
        public string Key { get; set; }

        [JsonProperty("value")]
        public string Value { get; set; }
    }
}
