// A PeerCast stand-in for tests and tries (PeerCast itself is not here): a small HTTP server on
// loopback that keeps its relays and settings in memory and answers the admin calls the program
// makes. Run it as `PeercastStandIn.exe PORT`; tests start it in-process.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace PeercastStandIn
{
    public class Server
    {
        private static readonly string[] channelAttributes = { "name", "id", "bitrate", "type", "genre", "desc", "url", "uptime", "comment", "skips", "age", "bcflags" };
        private static readonly string[] trackAttributes = { "title", "artist", "album", "genre", "contact" };

        private readonly HttpListener listener = new HttpListener();

        /// <summary>
        /// Each relay: the channel attributes, track's as "t_" + name, status, keep ("1" or "0").
        /// </summary>
        public readonly List<Dictionary<string, string>> relays = new List<Dictionary<string, string>>();

        /// <summary>
        /// The settings form's fields in order; a checkbox is on when its value is "1".
        /// </summary>
        public readonly Dictionary<string, string> settings = new Dictionary<string, string>
        {
            { "yp", "" }, { "serverName", "PeerCast Server" }, { "autoServe", "1" }, { "lang", "ja" },
        };

        public Server(int port)
        {
            listener.Prefixes.Add("http://localhost:" + port + "/");
        }

        public static void Main(string[] args)
        {
            new Server(int.Parse(args[0])).start();
            Console.WriteLine("PeerCast stand-in on localhost:" + args[0]);
            Thread.Sleep(Timeout.Infinite);
        }

        public void start()
        {
            listener.Start();
            new Thread(() =>
            {
                while (listener.IsListening)
                {
                    try
                    {
                        answer(listener.GetContext());
                    }
                    catch (Exception)
                    {
                        // closed by stop()
                    }
                }
            }) { IsBackground = true }.Start();
        }

        public void stop()
        {
            listener.Close();
        }

        private void answer(HttpListenerContext context)
        {
            string raw = context.Request.RawUrl;
            int mark = raw.IndexOf('?');
            string path = mark < 0 ? raw : raw.Substring(0, mark);
            Dictionary<string, string> query = new Dictionary<string, string>();
            // Values are form-encoded ('+' is a space); an empty pair, as after a trailing '&', is skipped.
            foreach (string pair in (mark < 0 ? "" : raw.Substring(mark + 1)).Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] parts = pair.Split(new[] { '=' }, 2);
                query[WebUtility.UrlDecode(parts[0])] = parts.Length < 2 ? "" : WebUtility.UrlDecode(parts[1]);
            }

            string body = null;
            lock (this)
            {
                // Only the settings page and /admin are served here. Any other path gets 404,
                // while PeerCast serves its whole HTML interface.
                if (path == "/html/ja/settings.html")
                {
                    body = settingsPage();
                }
                else if (path == "/admin")
                {
                    body = admin(query);
                }
            }

            if (body == null)
            {
                if (path == "/admin")
                {
                    context.Response.Redirect("/admin?cmd=viewxml");
                }
                else
                {
                    context.Response.StatusCode = 404;
                }
                body = "";
            }
            byte[] bytes = Encoding.UTF8.GetBytes(body);
            context.Response.ContentType = body.StartsWith("<?xml") ? "text/xml" : "text/html; charset=utf-8";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
            context.Response.Close();
        }

        /// <summary>
        /// Changes the state; gives the page to show, or null for a redirect.
        /// </summary>
        private string admin(Dictionary<string, string> query)
        {
            string cmd = get(query, "cmd");
            Dictionary<string, string> relay = relays.FirstOrDefault(r => r["id"] == get(query, "id"));
            switch (cmd)
            {
                case "viewxml":
                    return viewxml();
                case "fetch":
                    relay = channelAttributes.Concat(trackAttributes.Select(a => "t_" + a)).ToDictionary(a => a, a => "");
                    foreach (string attribute in new[] { "name", "bitrate", "type", "genre", "desc" })
                    {
                        relay[attribute] = get(query, attribute);
                    }
                    relay["id"] = Guid.NewGuid().ToString("N").ToUpperInvariant();
                    relay["url"] = get(query, "contact");
                    relay["keep"] = "1";
                    relay["status"] = get(query, "url") == "" ? "ERROR" : "BROADCAST";
                    relays.Add(relay);
                    break;
                case "keep":
                    if (relay != null)
                    {
                        relay["keep"] = relay["keep"] == "1" ? "0" : "1";
                    }
                    break;
                case "stop":
                    relays.Remove(relay);
                    break;
                case "setmeta":
                    relay = relays.FirstOrDefault(r => r["name"] == get(query, "name") && r["status"] == "BROADCAST");
                    if (relay != null)
                    {
                        foreach (string attribute in new[] { "desc", "genre", "url", "comment" }.Concat(trackAttributes.Select(a => "t_" + a)))
                        {
                            relay[attribute] = get(query, attribute);
                        }
                    }
                    break;
                case "apply":
                    // A field left out of the query is turned off.
                    foreach (string name in settings.Keys.ToList())
                    {
                        settings[name] = get(query, name);
                    }
                    break;
            }
            return null;
        }

        private static string get(Dictionary<string, string> query, string name)
        {
            string value;
            return query.TryGetValue(name, out value) ? value : "";
        }

        private string viewxml()
        {
            // listeners, relays and hosts are always 0 in this stub, unlike PeerCast, which
            // reports the relay's live counts.
            XElement channels = new XElement("channels_relayed", new XAttribute("total", relays.Count),
                relays.Select(relay => new XElement("channel",
                    channelAttributes.Select(a => new XAttribute(a, relay[a])),
                    new XElement("relay", new XAttribute("listeners", 0), new XAttribute("relays", 0), new XAttribute("hosts", 0), new XAttribute("status", relay["status"])),
                    new XElement("track", trackAttributes.Select(a => new XAttribute(a, relay["t_" + a]))))));
            return new XDeclaration("1.0", "utf-8", null) + "\n" + new XElement("peercast", channels);
        }

        private string settingsPage()
        {
            Func<string, string> value = name => WebUtility.HtmlEncode(settings[name]);
            // This form holds only four fields, far fewer than PeerCast's own settings page.
            return "<html><body><form action=\"/admin\" method=\"get\">\n"
                + "<input type=\"hidden\" name=\"cmd\" value=\"apply\">\n<table>\n"
                + "<tr><td>YP</td><td><input name=\"yp\" value=\"" + value("yp") + "\"></td></tr>\n"
                + "<tr><td>Server name</td><td><input type=\"text\" name=\"serverName\" value=\"" + value("serverName") + "\"></td></tr>\n"
                + "<tr><td>Auto serve</td><td><input type=\"checkbox\" name=\"autoServe\" value=\"1\"" + (settings["autoServe"] == "1" ? " checked" : "") + "></td></tr>\n"
                + "<tr><td>Language</td><td><select name=\"lang\">"
                + string.Concat(new[] { "ja", "en" }.Select(lang => "<option value=\"" + lang + "\"" + (settings["lang"] == lang ? " selected" : "") + ">" + lang + "</option>"))
                + "</select></td></tr>\n</table>\n</form></body></html>\n";
        }
    }
}
