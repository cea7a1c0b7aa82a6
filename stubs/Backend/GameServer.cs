// Stand-in for the game's web server (login, register, my-gold): loopback HTTP, state in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace Backend
{
    public sealed class GameServer : IDisposable
    {
        sealed class User { public string Name, Password, Id; public int Gold, Crack, Diamond; }

        readonly HttpListener listener = new HttpListener();
        readonly Dictionary<string, User> users = new Dictionary<string, User>();
        readonly Dictionary<string, User> tokens = new Dictionary<string, User>();

        public GameServer(string url)
        {
            foreach (string u in url.Split(';', StringSplitOptions.RemoveEmptyEntries))
                listener.Prefixes.Add(u.TrimEnd('/') + "/");
        }

        public void Start()
        {
            listener.Start();
            new Thread(Loop) { IsBackground = true }.Start();
        }

        public void Dispose() => listener.Close();

        void Loop()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); } catch { return; }
                try { Handle(ctx); } catch (Exception e) { Console.Error.WriteLine(e); }
                try { ctx.Response.Close(); } catch { }
            }
        }

        void Handle(HttpListenerContext ctx)
        {
            HttpListenerRequest req = ctx.Request;
            string body = new StreamReader(req.InputStream, Encoding.UTF8).ReadToEnd();
            string path = req.Url.AbsolutePath.TrimEnd('/');
            (int, object) answer = (req.HttpMethod, path) switch
            {
                ("POST", "/register") => Register(body),
                ("POST", "/login") => Login(body),
                ("GET", "/api/user/my-gold") => GetGold(req.Headers["Authorization"]),
                ("POST", "/api/user/my-gold") => ChangeGold(req.Headers["Authorization"], body),
                _ => Error(404, "not found"),
            };
            byte[] bytes = JsonSerializer.SerializeToUtf8Bytes(answer.Item2);
            ctx.Response.StatusCode = answer.Item1;
            ctx.Response.ContentType = "application/json";
            ctx.Response.ContentLength64 = bytes.Length;
            ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        static (int, object) Error(int status, string message) => (status, new { error = true, message });

        static Dictionary<string, string> ReadJson(string body)
        {
            var fields = new Dictionary<string, string>();
            try
            {
                using JsonDocument doc = JsonDocument.Parse(body);
                foreach (JsonProperty p in doc.RootElement.EnumerateObject())
                    fields[p.Name] = p.Value.ValueKind == JsonValueKind.String ? p.Value.GetString() : p.Value.GetRawText();
            }
            catch (Exception) { return null; }
            return fields;
        }

        (int, object) Register(string body)
        {
            var f = ReadJson(body);
            if (f == null) return Error(400, "bad request");
            f.TryGetValue("username", out string name);
            f.TryGetValue("password", out string pass);
            f.TryGetValue("password2", out string pass2);
            if (string.IsNullOrEmpty(name) || string.IsNullOrEmpty(pass)) return Error(400, "username and password are required");
            if (pass != pass2) return Error(400, "passwords do not match");
            lock (users)
            {
                if (users.ContainsKey(name)) return Error(409, "phone is existed");
                users[name] = new User { Name = name, Password = pass, Id = (users.Count + 1).ToString() };
            }
            return (200, new { error = false, message = "account created", username = name });
        }

        (int, object) Login(string body)
        {
            var f = ReadJson(body);
            if (f == null) return Error(400, "bad request");
            f.TryGetValue("username", out string name);
            f.TryGetValue("password", out string pass);
            lock (users)
            {
                if (name == null || !users.TryGetValue(name, out User u) || u.Password != pass)
                    return Error(200, "phone or password is wrong");
                string token = Convert.ToHexString(RandomNumberGenerator.GetBytes(16));
                tokens[token] = u;
                return (200, new { username = u.Name, role = "user", status = "active", userId = u.Id, token, error = false });
            }
        }

        static object Value(User u) => new { gold = u.Gold, crack = u.Crack, diamond = u.Diamond, error = false };

        (int, object) GetGold(string token)
        {
            lock (users)
                return token != null && tokens.TryGetValue(token, out User u) ? (200, Value(u)) : Error(401, "unknown token");
        }

        (int, object) ChangeGold(string token, string body)
        {
            lock (users)
            {
                if (token == null || !tokens.TryGetValue(token, out User u)) return Error(401, "unknown token");
                // Form fields, or the same fields as JSON.
                var form = System.Web.HttpUtility.ParseQueryString(body);
                foreach (var field in ReadJson(body) ?? new Dictionary<string, string>()) form[field.Key] = field.Value;
                string action = form["action"], type = form["type"];
                if (!int.TryParse(form["value"], out int value) || value < 0 || (action != "increase" && action != "decrease"))
                    return Error(400, "bad action or value");
                int delta = action == "increase" ? value : -value;
                switch (type)
                {
                    case "gold": if (u.Gold + delta < 0) return Error(400, "not enough gold"); u.Gold += delta; break;
                    case "diamond": if (u.Diamond + delta < 0) return Error(400, "not enough diamond"); u.Diamond += delta; break;
                    case "crack": if (u.Crack + delta < 0) return Error(400, "not enough crack"); u.Crack += delta; break;
                    default: return Error(400, "bad type");
                }
                return (200, Value(u));
            }
        }
    }

    public static class Program
    {
        public static void Main(string[] args)
        {
            int i = Array.IndexOf(args, "--urls");
            string url = i >= 0 && i + 1 < args.Length ? args[i + 1]
                : Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? "http://127.0.0.1:5080";
            using var server = new GameServer(url);
            server.Start();
            Console.WriteLine("Game server listening on " + url);
            var stop = new ManualResetEventSlim();
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            stop.Wait();
        }
    }
}
