using Melmenex.Ide.DeviceManager.RteCore.Models;
using Melmenex.Ide.DeviceManager.RteCore.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Text.Json.Nodes;

namespace Melmenex.Ide.DeviceManager.RteCore.Installer
{
    /// <summary>
    /// The component catalog of the package repository: an AQL search (POST, Basic auth) for the
    /// .deb files under rte/&lt;name&gt;/&lt;version&gt;/, described by their deb.* properties. The
    /// repository is read from the settings PACKAGE_REPOSITORY_URL (its base address, e.g.
    /// http://127.0.0.1:8082/artifactory), PACKAGE_REPOSITORY_USER and PACKAGE_REPOSITORY_PASSWORD.
    /// </summary>
    public static class JFrogService
    {
        private const string Repo = "si-debian-release-rte";

        /// <summary>Every version of every component, from the last search for all ("*").</summary>
        public static List<ComponentModel> AllComponents { get; private set; } = [];

        /// <summary>
        /// Every version of the component <paramref name="name"/> ("*" for all); null when the
        /// repository is not set or cannot be read.
        /// </summary>
        public static List<ComponentModel> GetComponents(string name)
        {
            string url = Environment.GetEnvironmentVariable("PACKAGE_REPOSITORY_URL")?.TrimEnd('/');
            if (string.IsNullOrEmpty(url))
            {
                return null;
            }
            string aql = $"items.find({{\"repo\":{{\"$eq\":\"{Repo}\"}},\"path\":{{\"$match\":{JsonValue.Create($"rte/{name}/*").ToJsonString()}}},\"name\":{{\"$match\":\"*.deb\"}}}})" +
                ".include(\"repo\",\"path\",\"name\",\"size\",\"created\",\"modified\",\"property\")";
            try
            {
                using HttpClient httpClient = new();
                string credentials = Convert.ToBase64String(Encoding.UTF8.GetBytes(
                    $"{Environment.GetEnvironmentVariable("PACKAGE_REPOSITORY_USER")}:{Environment.GetEnvironmentVariable("PACKAGE_REPOSITORY_PASSWORD")}"));
                httpClient.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Basic", credentials);
                using StringContent content = new(aql);
                using HttpResponseMessage response = httpClient.PostAsync($"{url}/api/search/aql", content).Result;
                if (!response.IsSuccessStatusCode)
                {
                    return null;
                }
                var components = JsonNode.Parse(response.Content.ReadAsStringAsync().Result)["results"].AsArray().Select(item =>
                {
                    string product = Property(item, "deb.product");
                    return new ComponentModel
                    {
                        PluginName = Property(item, "deb.name"),
                        Version = Property(item, "deb.version"),
                        ProductName = string.IsNullOrEmpty(product) ? "other" : product,
                        PacketType = Property(item, "deb.pack-type"),
                        Desc = Property(item, "deb.description"),
                        DebName = (string)item["name"],
                        Size = ComponentManagementService.ConvertBytesToReadableSize((ulong)item["size"]),
                        FullPath = $"{url}/{Repo}/{item["path"]}/{item["name"]}",
                    };
                }).ToList();
                if (name == "*")
                {
                    AllComponents = components;
                }
                return components;
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static string Property(JsonNode item, string key)
        {
            return (string)item["properties"]?.AsArray().FirstOrDefault(p => (string)p["key"] == key)?["value"];
        }
    }
}
