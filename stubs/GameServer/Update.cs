// Part of the stand-in for the game's servers (plain, local): the update check ("update" in replies.json). 10000
// {version} offers the update when its version is above the client's: isupdate, and for each entry of its folder a
// path "name|version|length|md5". The HTTP port serves each at /update/<name>: a file as it is, a bundle folder
// zipped (the engine stand-in's form of a downloaded bundle). The folder holds LoadConfig_update.assetbundle, which
// the client downloads last and whose "version" entry must be the version offered.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Security.Cryptography;

namespace GameServer
{
    public sealed partial class GameServerStandIn
    {
        /// <summary>An entry of the update's folder as the HTTP port sends it; null if there is none of that name.</summary>
        byte[] UpdateFile(string name)
        {
            string folder = Json.Text((config["update"] as JObj)?["folder"]);
            if (folder == null || name.Length == 0 || name.IndexOfAny(new[] { '/', '\\' }) >= 0 || name.StartsWith(".", StringComparison.Ordinal)) return null;
            string path = Path.Combine(folder, name);
            if (File.Exists(path)) return File.ReadAllBytes(path);
            if (!Directory.Exists(path)) return null;
            using (var zipped = new MemoryStream())
            {
                ZipFile.CreateFromDirectory(path, zipped);
                return zipped.ToArray();
            }
        }

        string DoUpdate(Ctx ctx)
        {
            JObj u = config["update"] as JObj ?? new JObj();
            string version = Json.Text(u["version"]) ?? "1.0", folder = Json.Text(u["folder"]);
            bool newer = folder != null && Directory.Exists(folder) && Version(version) > Version(Json.Text(ctx.Req["version"]));
            var paths = new List<object>();
            if (newer)
                foreach (string entry in Directory.GetFileSystemEntries(folder))
                {
                    string name = Path.GetFileName(entry);
                    byte[] b = UpdateFile(name);
                    if (b != null) paths.Add(name + "|" + version + "|" + b.Length + "|" + Convert.ToHexString(MD5.HashData(b)).ToLowerInvariant());
                }
            ctx.Out["version"] = version;
            ctx.Out["isupdate"] = newer;
            ctx.Out["paths"] = paths;
            return null;
        }

        static double Version(string v)
        {
            double d;
            return double.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0;
        }
    }
}
