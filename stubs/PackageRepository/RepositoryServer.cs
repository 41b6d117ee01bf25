// Stands in for the package repository server (an Artifactory-like HTTP service) that the device
// manager searches and downloads packages from: on 127.0.0.1 it answers
//   POST <Url>/api/search/aql  (Basic auth) an AQL items.find({...}) with .sort({...}): the files
//        whose repo/path/name match ($eq, $match with * and ?), as {"results":[{repo, path, name,
//        size, created, modified, properties:[{key, value}]}]}; a .deb's control fields are its
//        properties deb.<field> (Package as deb.name), read with dpkg-deb;
//   GET  <Url>/<repo>/<path>/<name>  the file.
// The folder holds one subfolder per repository. Clients find it by the setting PACKAGE_REPOSITORY_URL.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace PackageRepository
{
    public sealed class RepositoryServer : IDisposable
    {
        /// <summary>The settings clients read: the base address and the credentials.</summary>
        public const string UrlVariable = "PACKAGE_REPOSITORY_URL", UserVariable = "PACKAGE_REPOSITORY_USER", PasswordVariable = "PACKAGE_REPOSITORY_PASSWORD";
        private const string BasePath = "/artifactory";

        private readonly string _root;
        private readonly string _authorization;
        private readonly HttpListener _listener = new HttpListener();

        public RepositoryServer(string folder, string user, string password)
        {
            _root = Path.GetFullPath(folder);
            _authorization = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes($"{user}:{password}"));
        }

        /// <summary>The base address, e.g. http://127.0.0.1:8082/artifactory.</summary>
        public string Url { get; private set; }

        /// <summary>
        /// Listens on 127.0.0.1 (port 0 picks a free one) and sets PACKAGE_REPOSITORY_URL in this
        /// process, so clients here (and processes started from here) reach this server.
        /// </summary>
        public void Start(int port = 0)
        {
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            Url = $"http://127.0.0.1:{port}{BasePath}";
            _listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            _listener.Start();
            Environment.SetEnvironmentVariable(UrlVariable, Url);
            _ = AcceptAsync();
        }

        public void Dispose()
        {
            _listener.Close();
        }

        private async Task AcceptAsync()
        {
            while (_listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await _listener.GetContextAsync(); }
                catch (Exception) { return; }
                _ = Task.Run(() => Serve(context));
            }
        }

        private void Serve(HttpListenerContext context)
        {
            var response = context.Response;
            try
            {
                string path = Uri.UnescapeDataString(context.Request.Url.AbsolutePath);
                if (context.Request.HttpMethod == "POST" && path == BasePath + "/api/search/aql")
                {
                    if (context.Request.Headers["Authorization"] != _authorization)
                    {
                        response.StatusCode = 401;
                        return;
                    }
                    using var reader = new StreamReader(context.Request.InputStream);
                    Write(response, "application/json", Encoding.UTF8.GetBytes(Search(reader.ReadToEnd()).ToJsonString()));
                    return;
                }
                string file = path.StartsWith(BasePath + "/") ? Path.GetFullPath(Path.Combine(_root, path.Substring(BasePath.Length + 1))) : null;
                if (context.Request.HttpMethod == "GET" && file != null && file.StartsWith(_root + Path.DirectorySeparatorChar) && File.Exists(file))
                    Write(response, "application/octet-stream", File.ReadAllBytes(file));
                else
                    response.StatusCode = 404;
            }
            catch (Exception e) when (e is FormatException || e is JsonException || e is InvalidOperationException)
            {
                response.StatusCode = 400;
                Write(response, "text/plain", Encoding.UTF8.GetBytes(e.Message));
            }
            finally
            {
                response.Close();
            }
        }

        private static void Write(HttpListenerResponse response, string contentType, byte[] body)
        {
            response.ContentType = contentType;
            response.ContentLength64 = body.Length;
            response.OutputStream.Write(body);
        }

        /// <summary>Answers items.find({criteria}) with an optional .sort({"$asc"|"$desc": [fields]}).</summary>
        private JsonObject Search(string aql)
        {
            // Only the find criteria and an optional sort are read from the query, so .include,
            // .limit and .offset are ignored; the real repository's AQL applies them.
            var criteria = JsonNode.Parse(Argument(aql, "items.find(") ?? throw new FormatException("items.find({...}) expected")).AsObject();
            var items = Directory.Exists(_root)
                ? Directory.EnumerateFiles(_root, "*", SearchOption.AllDirectories).Select(Item).Where(item => item != null && criteria.All(c => Matches(item, c.Key, c.Value)))
                : Enumerable.Empty<JsonObject>();
            string sort = Argument(aql, ".sort(");
            if (sort != null)
            {
                var order = JsonNode.Parse(sort).AsObject().Single();
                var fields = order.Value.AsArray().Select(f => (string)f).ToList();
                var comparer = Comparer<JsonObject>.Create((a, b) => fields.Select(f => Compare(a[f], b[f])).FirstOrDefault(r => r != 0));
                items = order.Key == "$desc" ? items.OrderByDescending(i => i, comparer) : items.OrderBy(i => i, comparer);
            }
            // Only results is written here; the real repository's search answer also carries a
            // range object with the positions and the total.
            return new JsonObject { ["results"] = new JsonArray(items.ToArray()) };
        }

        /// <summary>The balanced {...} right after <paramref name="call"/>, or null.</summary>
        private static string Argument(string aql, string call)
        {
            int start = aql.IndexOf(call, StringComparison.Ordinal);
            if (start < 0)
                return null;
            start = aql.IndexOf('{', start);
            int depth = 0;
            bool quoted = false;
            for (int i = start; start >= 0 && i < aql.Length; i++)
            {
                if (aql[i] == '"' && aql[i - 1] != '\\')
                    quoted = !quoted;
                else if (!quoted && aql[i] == '{')
                    depth++;
                else if (!quoted && aql[i] == '}' && --depth == 0)
                    return aql.Substring(start, i - start + 1);
            }
            throw new FormatException("unbalanced braces after " + call);
        }

        private static bool Matches(JsonObject item, string field, JsonNode condition)
        {
            // Only repo, path and name, with a plain value, $eq, $ne or $match, are understood
            // here, and all tests on an item must hold. The real repository's AQL also takes other
            // fields and operators such as $gt, $lt, $nmatch, $and and $or.
            if (field != "repo" && field != "path" && field != "name")
                throw new FormatException("unknown field " + field);
            string value = (string)item[field];
            if (condition is JsonValue)
                return value == (string)condition;
            return condition.AsObject().All(c => c.Key switch
            {
                "$eq" => value == (string)c.Value,
                "$ne" => value != (string)c.Value,
                "$match" => Regex.IsMatch(value, "^" + Regex.Escape((string)c.Value).Replace(@"\*", ".*").Replace(@"\?", ".") + "$"),
                _ => throw new FormatException("unknown operator " + c.Key),
            });
        }

        private static int Compare(JsonNode a, JsonNode b)
        {
            if (a is JsonValue x && b is JsonValue y && x.TryGetValue(out long m) && y.TryGetValue(out long n))
                return m.CompareTo(n);
            return string.CompareOrdinal(a?.ToString(), b?.ToString());
        }

        /// <summary>A file as the search lists it; null for one outside a repository folder.</summary>
        private JsonObject Item(string file)
        {
            var parts = Path.GetRelativePath(_root, file).Split(Path.DirectorySeparatorChar);
            if (parts.Length < 2)
                return null;
            var info = new FileInfo(file);
            var properties = new JsonArray();
            if (file.EndsWith(".deb"))
            {
                foreach (var (name, value) in DebControl.Read(file))
                {
                    string key = name.ToLowerInvariant();
                    properties.Add(new JsonObject { ["key"] = key == "package" ? "deb.name" : "deb." + key, ["value"] = value });
                }
            }
            return new JsonObject
            {
                ["repo"] = parts[0],
                ["path"] = parts.Length == 2 ? "." : string.Join("/", parts.Skip(1).Take(parts.Length - 2)),
                ["name"] = parts[^1],
                ["size"] = info.Length,
                ["created"] = info.CreationTimeUtc.ToString("yyyy-MM-ddTHH:mm:ss.fffZ"),
                ["modified"] = info.LastWriteTimeUtc.ToString("yyyy-MM-ddTHH:mm:ss.fffZ"),
                ["properties"] = properties,
            };
        }
    }
}
