// Stand-in for the launcher's web API and file server (a game's server), serving a data folder:
//   version.json, notice_<launcher>.json, and files/ (the banner, and a folder of files for each game type).
// Usage: Server <loopback prefix, e.g. http://127.0.0.1:8080/> <data folder>
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

static class Program
{
  static void Main(string[] args)
  {
    string prefix = args[0], data = Path.GetFullPath(args[1]), files = Path.Combine(data, "files");
    var listener = new HttpListener();
    listener.Prefixes.Add(prefix);
    listener.Start();
    Console.WriteLine($"Serving {data} at {prefix}");

    while (true)
    {
      var context = listener.GetContext();
      string path = context.Request.Url.AbsolutePath.TrimStart('/');
      var form = HttpUtility.ParseQueryString(new StreamReader(context.Request.InputStream).ReadToEnd());
      Console.WriteLine($"{context.Request.HttpMethod} /{path} {form}");
      string notice = Path.Combine(data, $"notice_{form["launcher"]}.json");
      byte[] body = null;

      if (path == "launcher/version")
      {
        var version = JObject.Parse(File.ReadAllText(Path.Combine(data, "version.json")));
        version["downloaddomain"] = prefix + "files/";
        body = Encoding.UTF8.GetBytes(version.ToString());
      }
      else if (path == "launcher/notice" && File.Exists(notice))
      {
        var json = JObject.Parse(File.ReadAllText(notice));
        json["banner"] = prefix + "files/" + json["banner"];
        body = Encoding.UTF8.GetBytes(json.ToString());
      }
      else if (path == "launcher/downloadpath")
      {
        string folder = Path.Combine(files, form["gametype"]);
        var list = !Directory.Exists(folder) ? new object[0] : Directory.GetFiles(folder, "*", SearchOption.AllDirectories).Select(file => new
        {
          filepath = file.Substring(files.Length + 1).Replace('\\', '/'),
          hash = Convert.ToBase64String(MD5.Create().ComputeHash(File.ReadAllBytes(file))).Replace('/', '_'),
          size = new FileInfo(file).Length,
        }).ToArray();
        body = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(list));
      }
      else if (path.StartsWith("files/") && File.Exists(Path.Combine(data, path)))
      {
        body = File.ReadAllBytes(Path.Combine(data, path));
      }

      if (body == null) context.Response.StatusCode = 404;
      else context.Response.OutputStream.Write(body, 0, body.Length);
      context.Response.Close();
    }
  }
}
