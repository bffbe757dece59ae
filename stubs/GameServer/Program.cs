// Stand-in for the game's server (the WeChat withdraw API): HttpListener on 127.0.0.1, state in memory.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        // Per user id: total taken so far, in cents as sent.
        private static readonly ConcurrentDictionary<int, int> Totals = new ConcurrentDictionary<int, int>();
        // Per text open id: the user id it was given when it first signed in.
        private static readonly ConcurrentDictionary<string, int> UserIds = new ConcurrentDictionary<string, int>();

        public static void Main(string[] args)
        {
            int port;
            string key = args.Length > 1 ? args[1] : Environment.GetEnvironmentVariable("GAMES_SIGN_KEY");
            if (args.Length < 1 || !int.TryParse(args[0], out port) || string.IsNullOrEmpty(key))
            {
                Console.Error.WriteLine("usage: GameServer PORT [KEY]  (KEY defaults to env GAMES_SIGN_KEY)");
                Environment.Exit(1);
                return;
            }
            Start(port, key);
            Console.WriteLine($"game server on http://127.0.0.1:{port}/");
            Thread.Sleep(Timeout.Infinite);
        }

        public static HttpListener Start(int port, string key)
        {
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            var thread = new Thread(() => Serve(listener, key)) { IsBackground = true };
            thread.Start();
            return listener;
        }

        private static void Serve(HttpListener listener, string key)
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); }
                catch (Exception) { return; } // listener stopped or closed
                try { Handle(context, key); }
                catch (Exception e) { Console.Error.WriteLine("request failed: " + e.Message); }
                finally { try { context.Response.Close(); } catch (Exception) { } }
            }
        }

        private static void Handle(HttpListenerContext context, string key)
        {
            var request = context.Request;
            string path = request.Url.AbsolutePath.TrimEnd('/');
            string method = request.HttpMethod;

            if (method == "GET" && path == "/login/get_wx_login_user_msg")
            {
                // The game signs in with the open id: a number is the user id itself, a text one gets its own.
                string openId = request.QueryString["user_id"];
                int userId;
                if (string.IsNullOrEmpty(openId))
                {
                    Reply(context, 200, new JsonObject { ["code"] = -1, ["msg"] = "bad user_id" });
                    return;
                }
                if (!int.TryParse(openId, out userId)) userId = UserIds.GetOrAdd(openId, _ => 1000000000 + UserIds.Count);
                int total;
                Totals.TryGetValue(userId, out total);
                var data = new JsonObject
                {
                    ["user_id"] = userId.ToString(),
                    ["nick_name"] = "user " + userId,
                    ["head_image"] = "",
                    ["share_code"] = userId.ToString(),
                    ["download_url"] = "",
                    ["max_amount"] = 8000,
                    ["total_amount"] = total,
                };
                Reply(context, 200, new JsonObject { ["code"] = 0, ["msg"] = "ok", ["data"] = data });
            }
            else if (method == "POST" && path == "/api/wechat/take_bonus")
            {
                int userId, amount;
                string sign;
                try
                {
                    string body;
                    using (var reader = new StreamReader(request.InputStream, Encoding.UTF8)) body = reader.ReadToEnd();
                    JsonNode json = JsonNode.Parse(body);
                    userId = json["user_id"].GetValue<int>();
                    amount = json["amount"].GetValue<int>();
                    sign = json["sign"].GetValue<string>();
                }
                catch (Exception)
                {
                    Reply(context, 200, new JsonObject { ["code"] = -1, ["msg"] = "bad request" });
                    return;
                }
                if (sign != Md5Hex(amount.ToString() + userId.ToString() + key))
                {
                    Reply(context, 200, new JsonObject { ["code"] = -1, ["msg"] = "sign error" });
                    return;
                }
                Totals.AddOrUpdate(userId, amount, (_, old) => old + amount);
                Reply(context, 200, new JsonObject { ["code"] = 0, ["msg"] = "ok" });
            }
            else if (method == "GET" && path == "/api/wechat/take_bonus/delete")
            {
                int userId;
                if (int.TryParse(request.QueryString["userId"], out userId)) Totals.TryRemove(userId, out _);
                Reply(context, 200, new JsonObject { ["code"] = 0, ["msg"] = "ok" });
            }
            else
            {
                Reply(context, 404, new JsonObject { ["code"] = -1, ["msg"] = "not found" });
            }
        }

        private static string Md5Hex(string text)
        {
            byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(text));
            return Convert.ToHexString(hash).ToLowerInvariant();
        }

        private static void Reply(HttpListenerContext context, int status, JsonObject body)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(body.ToJsonString());
            var response = context.Response;
            response.StatusCode = status;
            response.ContentType = "application/json; charset=utf-8";
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
        }
    }
}
