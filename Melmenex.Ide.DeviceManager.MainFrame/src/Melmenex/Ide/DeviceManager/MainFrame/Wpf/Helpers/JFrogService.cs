using Newtonsoft.Json;
using Melmenex.Ide.DeviceManager.MainFrame.Wpf.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;

namespace Melmenex.Ide.DeviceManager.MainFrame.Wpf.Helpers
{
    /// <summary>
    /// JFrogResult
    /// </summary>
    public class JFrogResult
    {
        /// <summary>
        /// Gets or sets the results.
        /// </summary>
        /// <value>The results.</value>
        [JsonProperty("results")] 
        public List<JFrogItem> Results { get; set; }
    }

    /// <summary>
    /// JFrogItem
    /// </summary>
    public class JFrogItem
    {
        /// <summary>
        /// Gets or sets the path.
        /// </summary>
        /// <value>The path.</value>
        [JsonProperty("path")] 
        public string Path { get; set; }

        /// <summary>
        /// Gets or sets the name of the file.
        /// </summary>
        /// <value>The name of the file.</value>
        [JsonProperty("name")] 
        public string FileName { get; set; }

        /// <summary>
        /// Gets or sets the size of the file.
        /// </summary>
        /// <value>The size of the file.</value>
        [JsonProperty("size")] 
        public long FileSize { get; set; }

        /// <summary>
        /// Gets or sets the create time.
        /// </summary>
        /// <value>The create time.</value>
        [JsonProperty("created")] 
        public string CreateTime { get; set; }

        /// <summary>
        /// Gets or sets the modify time.
        /// </summary>
        /// <value>The modify time.</value>
        [JsonProperty("modified")] 
        public string ModifyTime { get; set; }
        
        /// <summary>
        /// Gets or sets the properties.
        /// </summary>
        /// <value>The properties.</value>
        [JsonProperty("properties")] 
        public List<JFrogItemProperty> Properties { get; set; }
    }

    /// <summary>
    /// JFrogItemProperty
    /// </summary>
    public class JFrogItemProperty
    {
        /// <summary>
        /// Gets or sets the key.
        /// </summary>
        /// <value>The key.</value>
        [JsonProperty("key")] 
        public string Key { get; set; }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        [JsonProperty("value")] 
        public string Value { get; set; }
    }

    internal static class JFrogService
    {
        private static string JFrog_Aql => $"{JFrog_Url}/api/search/aql";

        /// <summary>
        /// The repository's base address, from the setting PACKAGE_REPOSITORY_URL (e.g. http://127.0.0.1:8082/artifactory).
        /// </summary>
        private static string JFrog_Url => Environment.GetEnvironmentVariable("PACKAGE_REPOSITORY_URL")?.TrimEnd('/');

        /// <summary>
        /// The j frog_ repo
        /// </summary>
        private const string JFrog_Repo = "si-debian-release-ecs";

        /// <summary>
        /// The j frog_ user name, from the setting PACKAGE_REPOSITORY_USER
        /// </summary>
        private static string JFrog_UserName => Environment.GetEnvironmentVariable("PACKAGE_REPOSITORY_USER");

        /// <summary>
        /// The j frog_ pass word, from the setting PACKAGE_REPOSITORY_PASSWORD
        /// </summary>
        private static string JFrog_PassWord => Environment.GetEnvironmentVariable("PACKAGE_REPOSITORY_PASSWORD");

        /// <summary>
        /// Gets the latest download URI.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>System.String.</returns>
        public static string GetLatestDownloadUri(string name,bool shared = false)
        {
            string sql = "items.find({\r\n                    \"repo\":{\"$eq\":\"si-debian-release-ecs\"},\r\n " +
                $"                   \"path\":{{\"$match\":\"sf/comm/{{0}}/*/linux-x64" + (shared ? "/shared" : string.Empty) + "/Release\"}\r\n                    })" +
                "\r\n                    .include(\"repo\", \"path\",\"name\",\"size\",\"created\",\"modified\", \"property\")" +
                "\r\n                    .sort({\"$desc\" : [\"modified\"]}).distinct(true)";

            sql = sql.Replace("{0}", name);

            try
            {
                JFrogResult result = GetJFrogMessage(sql);

                JFrogItem itemInfo = result?.Results?.FirstOrDefault();

                return itemInfo is null ? null : $"{JFrog_Url}/{JFrog_Repo}/{itemInfo.Path}/{itemInfo.FileName}";
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the j frog message.
        /// </summary>
        /// <param name="body">The body.</param>
        /// <returns>JFrogResult.</returns>
        private static JFrogResult GetJFrogMessage(string body)
        {
            try
            {
                using HttpClient httpClient = new();
                
                string credentials = Convert.ToBase64String(Encoding.ASCII.GetBytes($"{JFrog_UserName}:{JFrog_PassWord}".ToCharArray()));

                httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", credentials);

                httpClient.Timeout = TimeSpan.FromMinutes(30.0);

                httpClient.DefaultRequestHeaders.ProxyAuthorization = new AuthenticationHeaderValue("Basic", credentials);
               
                using StringContent content = new(body);

                using HttpResponseMessage response = httpClient.PostAsync(JFrog_Aql, content).Result;

                int resposneStatusCode = (int)response.StatusCode;

                if (!(resposneStatusCode >= 200 && resposneStatusCode < 300))
                {
                    return null;
                }
                string result = response.Content.ReadAsStringAsync().Result;

                return  JsonConvert.DeserializeObject<JFrogResult>(result);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
