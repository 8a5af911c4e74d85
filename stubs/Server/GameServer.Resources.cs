// The game server's data route (stage_data:data_path + "resources/<resolution>/..."): the remote bundles the client
// downloads. The asset map (external/<version>/assets.json) lists the asset packages the server holds (AssetPackages:
// id and version), each with the size and CRC-32 of its bundle; a bundle (external/<id>/<version>/package.zip, or a
// machine's <name>/<name>.zip) is a blank placeholder zip made from its request's path (BundleFiles), the same bytes on
// every request; a package the server has lost is not found (404), one it holds damaged has a byte off the map's CRC-32.
// HEAD answers its Content-Length, a GET with a Range header the bytes asked for (206).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.Json;

namespace Renvatra.Stubs.Server
{
    public partial class GameServer
    {
        private const string DataRoute = "data/";
        private static readonly DateTimeOffset BundleTime = new DateTimeOffset(1980, 1, 1, 0, 0, 0, TimeSpan.Zero);
        private readonly Dictionary<string, byte[]> _bundles = new Dictionary<string, byte[]>(StringComparer.Ordinal);

        /// <summary>The asset packages the server holds: package id and its version.</summary>
        public Dictionary<string, string> AssetPackages { get; } = new Dictionary<string, string>(StringComparer.Ordinal);

        /// <summary>Asset packages the map lists whose file the server has lost, and those whose file it holds damaged.</summary>
        public HashSet<string> LostPackages { get; } = new HashSet<string>(StringComparer.Ordinal);
        public HashSet<string> DamagedPackages { get; } = new HashSet<string>(StringComparer.Ordinal);

        /// <summary>The bundle paths (under data/) answered so far, one a request (HEAD and GET alike).</summary>
        public List<string> BundleRequests { get; } = new List<string>();

        /// <summary>The stage's assets cache id (other:assets_cache_id, a number as the client caches it): changes with the packages held, so a kept asset map is asked again.</summary>
        public string AssetsCacheId
        {
            get
            {
                lock (_lock)
                {
                    return (Seed(string.Join(";", AssetPackages.OrderBy(p => p.Key, StringComparer.Ordinal).Select(p => p.Key + "=" + p.Value))) & 0x7fffffff).ToString();
                }
            }
        }

        // The files of the placeholder bundle at that path (entry names and contents): the one list every bundle is made from.
        private IDictionary<string, byte[]> BundleFiles(string path)
        {
            return new Dictionary<string, byte[]> { { "bundle.txt", Encoding.UTF8.GetBytes(path) } };
        }

        private static bool IsDataRoute(string path)
        {
            return path.TrimStart('/').StartsWith(DataRoute, StringComparison.Ordinal);
        }

        private void ServeData(HttpListenerContext context)
        {
            var request = context.Request;
            var response = context.Response;
            var path = request.Url.AbsolutePath.TrimStart('/').Substring(DataRoute.Length);
            byte[] body;
            lock (_lock)
            {
                body = path.EndsWith("/assets.json", StringComparison.Ordinal) ? AssetsMap(path) : HeldBundle(path);
                if (body != null && !path.EndsWith(".json", StringComparison.Ordinal))
                {
                    BundleRequests.Add(request.HttpMethod + " " + path);
                }
            }
            int status = 200;
            if (body == null)
            {
                status = 404;
                body = Encoding.UTF8.GetBytes(Json(new { error = "no bundle " + path }));
            }
            response.ContentType = path.EndsWith(".json", StringComparison.Ordinal) || status == 404 ? "application/json; charset=utf-8" : "application/zip";
            int offset = 0, count = body.Length;
            var range = request.Headers["Range"];
            if (status == 200 && range != null && range.StartsWith("bytes=", StringComparison.Ordinal))
            {
                var bounds = range.Substring("bytes=".Length).Split('-');
                offset = int.Parse(bounds[0]);
                var last = bounds.Length > 1 && bounds[1].Length > 0 ? Math.Min(int.Parse(bounds[1]), body.Length - 1) : body.Length - 1;
                if (offset >= body.Length)
                {
                    status = 416;
                    count = 0;
                }
                else
                {
                    status = 206;
                    count = last - offset + 1;
                    response.Headers["Content-Range"] = "bytes " + offset + "-" + last + "/" + body.Length;
                }
            }
            response.StatusCode = status;
            response.ContentLength64 = count;
            if (request.HttpMethod != "HEAD")
            {
                response.OutputStream.Write(body, offset, count);
            }
            response.Close();
            Served?.Invoke(request.Url.AbsolutePath, status);
        }

        // resources/<resolution>/external/<version>/assets.json: the packages held, each at its version, size and CRC-32.
        private byte[] AssetsMap(string path)
        {
            var folder = path.Substring(0, path.Length - "assets.json".Length);
            var version = folder.TrimEnd('/');
            version = version.Substring(version.LastIndexOf('/') + 1);
            var external = folder.Substring(0, folder.TrimEnd('/').LastIndexOf('/') + 1);
            var packages = AssetPackages.OrderBy(p => p.Key, StringComparer.Ordinal).Select(p =>
            {
                var bundle = Bundle(external + p.Key + "/" + p.Value + "/package.zip");
                return new { id = p.Key, versions = new[] { new { version = p.Value, size = bundle.Length, crc32 = Crc32(bundle).ToString("x8") } } };
            }).ToArray();
            return Encoding.UTF8.GetBytes(JsonSerializer.Serialize(new { version, packages, groups = new object[0] }));
        }

        // An asset package is held at the version listed; another zip (a machine's bundle, as the lobby's records name it) is held as asked.
        private byte[] HeldBundle(string path)
        {
            var parts = path.Split('/');
            var asset = Array.IndexOf(parts, "external");
            if (asset >= 0)
            {
                if (parts.Length != asset + 4 || parts[asset + 3] != "package.zip"
                    || !AssetPackages.TryGetValue(parts[asset + 1], out var version) || version != parts[asset + 2]
                    || LostPackages.Contains(parts[asset + 1]))
                {
                    return null;
                }
                if (DamagedPackages.Contains(parts[asset + 1]))
                {
                    var damaged = (byte[])Bundle(path).Clone();
                    damaged[damaged.Length / 2] ^= 0x20;
                    return damaged;
                }
            }
            else if (!path.EndsWith(".zip", StringComparison.Ordinal))
            {
                return null;
            }
            return Bundle(path);
        }

        private byte[] Bundle(string path)
        {
            if (!_bundles.TryGetValue(path, out var bytes))
            {
                var stream = new MemoryStream();
                using (var zip = new ZipArchive(stream, ZipArchiveMode.Create, true))
                {
                    foreach (var file in BundleFiles(path))
                    {
                        var entry = zip.CreateEntry(file.Key, CompressionLevel.NoCompression);
                        entry.LastWriteTime = BundleTime;
                        using (var content = entry.Open())
                        {
                            content.Write(file.Value, 0, file.Value.Length);
                        }
                    }
                }
                _bundles[path] = bytes = stream.ToArray();
            }
            return bytes;
        }

        private static uint Crc32(byte[] bytes)
        {
            uint crc = 0xFFFFFFFFu;
            foreach (var b in bytes)
            {
                crc ^= b;
                for (int bit = 0; bit < 8; bit++)
                {
                    crc = (crc & 1) != 0 ? 0xEDB88320u ^ (crc >> 1) : crc >> 1;
                }
            }
            return ~crc;
        }
    }
}
