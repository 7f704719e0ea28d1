// Replacement for the dreamlo leaderboard web service: one board kept in memory, served over HTTP on 127.0.0.1.
// It also answers requests sent to it as a proxy, so the scripts' fixed address reaches it unchanged.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace Dreamlo
{
    /// <summary>
    /// GET /lb/{code}/add/{name}/{score} stores a score, a name keeping its higher one; GET /lb/{code}/json lists
    /// the board best first.
    /// </summary>
    public class Leaderboard
    {
        readonly Dictionary<string, int> scores = new Dictionary<string, int>();

        /// <summary>
        /// Serves on the port given as the argument until the process ends.
        /// </summary>
        public static void Main(string[] args)
        {
            Console.WriteLine("dreamlo stand-in on http://" + new Leaderboard().Listen(int.Parse(args[0])).LocalEndpoint);
            Thread.Sleep(Timeout.Infinite);
        }

        /// <summary>
        /// Starts answering on 127.0.0.1 at the port, 0 for a free one, one request at a time.
        /// </summary>
        public TcpListener Listen(int port)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    using TcpClient client = listener.AcceptTcpClient();
                    try
                    {
                        Serve(client.GetStream());
                    }
                    catch (Exception)
                    {
                    }
                }
            }) { IsBackground = true }.Start();
            return listener;
        }

        void Serve(NetworkStream stream)
        {
            StreamReader reader = new StreamReader(stream);
            string[] request = (reader.ReadLine() ?? "").Split(' ');
            while (!string.IsNullOrEmpty(reader.ReadLine()))
            {
            }
            string target = request.Length > 1 ? request[1] : "";
            (int status, string body) = Answer((target.StartsWith("/") ? target : new Uri(target).AbsolutePath).Split('/'));
            byte[] content = Encoding.UTF8.GetBytes(body);
            stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 " + status + (status == 200 ? " OK" : " Bad Request") +
                "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: " + content.Length + "\r\nConnection: close\r\n\r\n"));
            stream.Write(content);
        }

        (int, string) Answer(string[] path)
        {
            if (path.Length == 6 && path[1] == "lb" && path[3] == "add")
            {
                string name = WebUtility.UrlDecode(path[4]);
                if (name == "" || !int.TryParse(path[5], out int score))
                {
                    return (400, "ERROR: a name and a whole-number score are needed");
                }
                lock (scores)
                {
                    scores[name] = scores.TryGetValue(name, out int old) ? Math.Max(old, score) : score;
                }
                return (200, "OK");
            }
            if (path.Length == 4 && path[1] == "lb" && path[3] == "json")
            {
                object[] entries;
                lock (scores)
                {
                    entries = scores.OrderByDescending(e => e.Value).Select(e => (object)new { name = e.Key, score = e.Value.ToString() }).ToArray();
                }
                object entry = entries.Length == 1 ? entries[0] : entries;
                return (200, JsonSerializer.Serialize(new { dreamlo = new { leaderboard = new { entry } } }));
            }
            return (400, "ERROR: unknown request");
        }
    }
}
