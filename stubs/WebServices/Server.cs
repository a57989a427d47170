// Stand-in for the web services that MapicLib and the TwitOAuth stand-in talk to (Twitter's v1 XML API and
// OAuth, TwitPic, yfrog and PhotoZou), which can't be had here. One listener serves them all; it is
// reached through the proxy setting (http_proxy=http://127.0.0.1:8098), so each request keeps its original
// host and path. Statuses and images live in memory while it runs; accounts come from accounts.txt beside it.
// It reads HTTP itself over a TcpListener, since HttpListener refuses the library's POSTs that have no body.
// https requests come as CONNECT tunnels and are served over TLS with a self-signed certificate made at
// start (Certificate); a caller trusts it by its hash.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Threading;

namespace WebServices
{
    public class Server
    {
        private class Status
        {
            public int Id;
            public string ScreenName;
            public string Text;
            public DateTime Time;
            public string MediaUrl;
        }

        /// <summary>
        /// One request and the answer to it.
        /// </summary>
        private class Exchange
        {
            public string Method;
            public bool Secure;
            public string Host;
            public string Path;
            public NameValueCollection Query = new NameValueCollection();
            public WebHeaderCollection Headers = new WebHeaderCollection();
            public byte[] Body;
            public WebHeaderCollection ResponseHeaders = new WebHeaderCollection();
            public int Status;
            public byte[] Data;
        }

        private static readonly Encoding Latin1 = Encoding.GetEncoding("iso-8859-1");

        private readonly TcpListener listener;
        private readonly List<KeyValuePair<string, string>> accounts = new List<KeyValuePair<string, string>>();
        private readonly List<Status> statuses = new List<Status>();
        private readonly Dictionary<string, byte[]> media = new Dictionary<string, byte[]>();
        private readonly Dictionary<string, string[]> requestTokens = new Dictionary<string, string[]>();
        private readonly Dictionary<string, string> accessTokens = new Dictionary<string, string>();
        private readonly Random random = new Random();
        private int lastId = 0;

        /// <summary>
        /// The certificate that the https tunnels are served with.
        /// </summary>
        public readonly X509Certificate2 Certificate = selfSigned();

        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8098;
            string accountFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "accounts.txt");
            new Server(port, accountFile).Start();
            Console.WriteLine("Stand-in web services on port {0}; point http_proxy at http://127.0.0.1:{0}", port);
            Thread.Sleep(Timeout.Infinite);
        }

        public Server(int port, string accountFile)
        {
            foreach (string line in File.ReadAllLines(accountFile))
            {
                string[] f = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (f.Length == 2)
                {
                    accounts.Add(new KeyValuePair<string, string>(f[0], f[1]));
                }
            }
            listener = new TcpListener(IPAddress.Loopback, port);
        }

        public void Start()
        {
            listener.Start();
            Thread t = new Thread(() =>
            {
                while (true)
                {
                    TcpClient client;
                    try
                    {
                        client = listener.AcceptTcpClient();
                    }
                    catch (Exception)
                    {
                        return;
                    }
                    using (client)
                    using (NetworkStream stream = client.GetStream())
                    {
                        try
                        {
                            Stream s = stream;
                            Exchange ctx = read(s);
                            if (ctx.Method == "CONNECT")
                            {
                                byte[] ok = Encoding.ASCII.GetBytes("HTTP/1.1 200 Connection established\r\n\r\n");
                                s.Write(ok, 0, ok.Length);
                                SslStream ssl = new SslStream(stream);
                                ssl.AuthenticateAsServer(Certificate);
                                s = ssl;
                                ctx = read(s);
                                ctx.Secure = true;
                            }
                            lock (statuses)
                            {
                                handle(ctx, s);
                            }
                            s.Flush();
                        }
                        catch (Exception ex)
                        {
                            Console.WriteLine(ex.Message);
                        }
                    }
                }
            });
            t.IsBackground = true;
            t.Start();
        }

        public void Stop()
        {
            listener.Stop();
        }

        private static X509Certificate2 selfSigned()
        {
            RSA rsa = new RSACryptoServiceProvider(2048);
            Mono.Security.X509.X509CertificateBuilder cb = new Mono.Security.X509.X509CertificateBuilder(3);
            cb.SerialNumber = Guid.NewGuid().ToByteArray();
            cb.SerialNumber[0] &= 0x7F;
            cb.IssuerName = "CN=stand-in";
            cb.SubjectName = "CN=stand-in";
            cb.NotBefore = DateTime.UtcNow.AddDays(-1);
            cb.NotAfter = DateTime.UtcNow.AddYears(1);
            cb.SubjectPublicKey = rsa;
            cb.Hash = "SHA256";
            Mono.Security.X509.PKCS12 p12 = new Mono.Security.X509.PKCS12();
            p12.Password = "stand-in";
            p12.AddCertificate(new Mono.Security.X509.X509Certificate(cb.Sign(rsa)));
            p12.AddPkcs8ShroudedKeyBag(rsa);
            return new X509Certificate2(p12.GetBytes(), "stand-in");
        }

        private static string readLine(Stream s)
        {
            StringBuilder sb = new StringBuilder();
            int b;
            while ((b = s.ReadByte()) >= 0 && b != '\n')
            {
                if (b != '\r')
                {
                    sb.Append((char)b);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Reads the request line (an absolute URI through a proxy), the headers and the body.
        /// A CONNECT request has only the first two.
        /// </summary>
        private static Exchange read(Stream s)
        {
            Exchange ctx = new Exchange();
            string[] line = readLine(s).Split(' ');
            ctx.Method = line[0];
            string h;
            while ((h = readLine(s)) != "")
            {
                int i = h.IndexOf(':');
                ctx.Headers.Add(h.Substring(0, i).Trim(), h.Substring(i + 1).Trim());
            }
            if (ctx.Method == "CONNECT")
            {
                return ctx;
            }
            Uri url = new Uri(line[1].StartsWith("/") ? "http://" + ctx.Headers["Host"] + line[1] : line[1]);
            ctx.Host = url.Host;
            ctx.Path = url.AbsolutePath;
            foreach (KeyValuePair<string, string> p in parseForm(url.Query.TrimStart('?')))
            {
                ctx.Query[p.Key] = p.Value;
            }
            if ((ctx.Headers["Expect"] ?? "").ToLower() == "100-continue")
            {
                byte[] go = Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n");
                s.Write(go, 0, go.Length);
            }
            int length = int.Parse(ctx.Headers["Content-Length"] ?? "0");
            ctx.Body = new byte[length];
            for (int read = 0, n; read < length && (n = s.Read(ctx.Body, read, length - read)) > 0; read += n)
            {
            }
            return ctx;
        }

        private void handle(Exchange req, Stream stream)
        {
            try
            {
                answer(req);
            }
            catch (Exception ex)
            {
                replyText(req, 500, ex.Message);
            }
            byte[] data = req.Data;
            StringBuilder head = new StringBuilder("HTTP/1.1 " + req.Status + " \r\n");
            req.ResponseHeaders["Content-Length"] = data.Length.ToString();
            req.ResponseHeaders["Connection"] = "close";
            req.ResponseHeaders["Proxy-Connection"] = "close";
            foreach (string key in req.ResponseHeaders.AllKeys)
            {
                head.Append(key + ": " + req.ResponseHeaders[key] + "\r\n");
            }
            byte[] b = Encoding.ASCII.GetBytes(head.Append("\r\n").ToString());
            stream.Write(b, 0, b.Length);
            stream.Write(data, 0, data.Length);
        }

        private void answer(Exchange ctx)
        {
            string host = ctx.Host;
            string path = ctx.Path;
            byte[] body = ctx.Body;
            string user;
            switch (host + path)
            {
                case "api.twitter.com/1/statuses/public_timeline.xml":
                    replyStatuses(ctx, statuses.FindAll(s => true), int.MaxValue);
                    return;
                case "api.twitter.com/1/statuses/user_timeline.xml":
                case "api.twitter.com/1/statuses/home_timeline.xml":
                case "api.twitter.com/1/statuses/friends_timeline.xml":
                    if ((user = basicUser(ctx)) != null)
                    {
                        // The home and friends timelines give the same answer as the user
                        // timeline: only the caller's own statuses, newest first and with no count
                        // limit, since no account follows another. Twitter's home and friends
                        // timelines also carry the statuses of followed accounts.
                        replyStatuses(ctx, statuses.FindAll(s => s.ScreenName == user), int.MaxValue);
                    }
                    return;
                case "api.twitter.com/1/statuses/mentions.xml":
                    if ((user = basicUser(ctx)) != null)
                    {
                        // A mention is any status whose text contains "@" and the name as a plain,
                        // case-sensitive substring, so "@bob" also matches "@bobby". Twitter
                        // matches the whole screen name.
                        replyStatuses(ctx, statuses.FindAll(s => s.Text.Contains("@" + user)), int.MaxValue);
                    }
                    return;
                case "api.twitter.com/1/search.atom":
                    string q = ctx.Query["q"] ?? "";
                    int rpp;
                    // The query is matched as one case-sensitive substring of the text, not word
                    // by word as Twitter's search does. Only rpp is read; page and the other
                    // search parameters are ignored.
                    replySearch(ctx, statuses.FindAll(s => s.Text.Contains(q)), int.TryParse(ctx.Query["rpp"], out rpp) ? rpp : 15);
                    return;
                case "api.twitter.com/1/statuses/update.xml":
                    user = ctx.Headers["Authorization"] != null && ctx.Headers["Authorization"].StartsWith("OAuth") ? oauthUser(ctx, ctx.Headers["Authorization"]) : basicUser(ctx);
                    if (user != null)
                    {
                        // No length limit or duplicate check is applied, so text longer than 140
                        // characters, or a repeat of an earlier status, is stored. Twitter rejects
                        // both.
                        string text = ctx.Query["status"] ?? parseForm(Encoding.UTF8.GetString(body))["status"];
                        replyXml(ctx, statusXml(addStatus(user, text, null)));
                    }
                    return;
                case "api.twitter.com/oauth/request_token":
                    string token = newSecret(), secret = newSecret();
                    // No consumer key, signature or callback is checked. The second element is the
                    // PIN that access_token later expects as oauth_verifier.
                    requestTokens[token] = new string[] { secret, random.Next(1000000, 9999999).ToString() };
                    replyText(ctx, 200, "oauth_token=" + token + "&oauth_token_secret=" + secret + "&oauth_callback_confirmed=true");
                    return;
                case "api.twitter.com/oauth/authorize":
                    string[] rt;
                    if (requestTokens.TryGetValue(ctx.Query["oauth_token"] ?? "", out rt))
                    {
                        Console.WriteLine("PIN for {0}: {1}", ctx.Query["oauth_token"], rt[1]);
                        // No sign-in or approval page is shown. The PIN is printed to the console
                        // and put in the page for whoever presents the request token.
                        reply(ctx, 200, "text/html", Encoding.UTF8.GetBytes("<html><body><p>PIN: <code>" + rt[1] + "</code></p></body></html>"));
                    }
                    else
                    {
                        replyText(ctx, 401, "unknown request token");
                    }
                    return;
                case "api.twitter.com/oauth/access_token":
                    Dictionary<string, string> oauth = parseOAuth(ctx.Headers["Authorization"]);
                    if (oauth.ContainsKey("oauth_token") && requestTokens.TryGetValue(oauth["oauth_token"], out rt)
                        && oauth.ContainsKey("oauth_verifier") && oauth["oauth_verifier"] == rt[1] && accounts.Count > 0)
                    {
                        requestTokens.Remove(oauth["oauth_token"]);
                        // The access token always belongs to the first account in accounts.txt,
                        // whoever asked for it. On Twitter it belongs to the account that approved
                        // the request token.
                        string at = newSecret(), name = accounts[0].Key;
                        accessTokens[at] = name;
                        replyText(ctx, 200, "oauth_token=" + at + "&oauth_token_secret=" + newSecret() + "&screen_name=" + name);
                    }
                    else
                    {
                        replyText(ctx, 401, "invalid request token or PIN");
                    }
                    return;
                case "upload.twitter.com/1/statuses/update_with_media.xml":
                    if ((user = oauthUser(ctx, ctx.Headers["Authorization"])) != null)
                    {
                        Dictionary<string, byte[]> parts = multipart(ctx.Headers["Content-Type"], body);
                        string url = storeMedia("http://upload.twitter.com/media/", parts["media[]"]);
                        replyXml(ctx, statusXml(addStatus(user, Encoding.UTF8.GetString(parts["status"]), url)));
                    }
                    return;
                case "twitpic.com/api/upload":
                case "twitpic.com/api/uploadAndPost":
                case "yfrog.com/api/upload":
                case "yfrog.com/api/uploadAndPost":
                case "yfrog.com/api/xauth_upload":
                    upload(ctx, host, path, body);
                    return;
                case "api.photozou.jp/rest/nop":
                    if (basicUser(ctx) != null)
                    {
                        replyXml(ctx, "<rsp stat=\"ok\"/>");
                    }
                    return;
                case "api.photozou.jp/rest/photo_add":
                    if (basicUser(ctx) != null)
                    {
                        Dictionary<string, byte[]> parts = multipart(ctx.Headers["Content-Type"], body);
                        string url = storeMedia("http://photozou.jp/photo/show/", parts["photo"]);
                        replyXml(ctx, "<rsp stat=\"ok\"><url>" + url + "</url></rsp>");
                    }
                    return;
            }
            byte[] image;
            if (ctx.Method == "GET" && media.TryGetValue("http://" + host + path, out image))
            {
                // Stored media is sent as image/png whatever its bytes are.
                reply(ctx, 200, "image/png", image);
                return;
            }
            replyText(ctx, 404, "not found");
        }

        /// <summary>
        /// TwitPic and yfrog: the account in the form (or, for xauth_upload, the OAuth Echo header).
        /// </summary>
        private void upload(Exchange ctx, string host, string path, byte[] body)
        {
            Dictionary<string, byte[]> parts = multipart(ctx.Headers["Content-Type"], body);
            string statAttr = host == "twitpic.com" ? "status" : "stat";
            string user = null;
            if (path.EndsWith("xauth_upload"))
            {
                string token;
                Dictionary<string, string> echo = parseOAuth(ctx.Headers["X-Verify-Credentials-Authorization"]);
                if (echo.TryGetValue("oauth_token", out token))
                {
                    accessTokens.TryGetValue(token, out user);
                }
            }
            else if (parts.ContainsKey("password") && !ctx.Secure)
            {
                replyXml(ctx, "<rsp " + statAttr + "=\"fail\"><err code=\"1001\" msg=\"SSL is required\"/></rsp>");
                return;
            }
            else if (parts.ContainsKey("username") && parts.ContainsKey("password"))
            {
                string name = Encoding.UTF8.GetString(parts["username"]);
                if (accounts.Exists(a => a.Key == name && a.Value == Encoding.UTF8.GetString(parts["password"])))
                {
                    user = name;
                }
            }
            if (user == null || !parts.ContainsKey("media"))
            {
                replyXml(ctx, "<rsp " + statAttr + "=\"fail\"><err code=\"1001\" msg=\"" + (user == null ? "Invalid twitter username or password" : "No media") + "\"/></rsp>");
                return;
            }
            string url = storeMedia("http://" + host + "/", parts["media"]);
            string message = parts.ContainsKey("message") ? Encoding.UTF8.GetString(parts["message"]) : "";
            if (path.EndsWith("uploadAndPost"))
            {
                addStatus(user, message + " " + url, url);
            }
            string id = url.Substring(url.LastIndexOf('/') + 1);
            replyXml(ctx, "<rsp " + statAttr + "=\"ok\"><mediaid>" + id + "</mediaid><mediaurl>" + url + "</mediaurl></rsp>");
        }

        private string storeMedia(string prefix, byte[] data)
        {
            string url = prefix + (++lastId);
            media[url] = data;
            return url;
        }

        private Status addStatus(string user, string text, string mediaUrl)
        {
            Status s = new Status();
            s.Id = ++lastId;
            s.ScreenName = user;
            s.Text = text;
            s.Time = DateTime.UtcNow;
            s.MediaUrl = mediaUrl;
            statuses.Add(s);
            Console.WriteLine("{0} > {1}", user, text);
            return s;
        }

        private string newSecret()
        {
            return Guid.NewGuid().ToString("N");
        }

        /// <summary>
        /// The Basic account, or null after answering 401 so that the client sends its credentials.
        /// Over plain http it answers 403, as a password must not travel in the clear.
        /// </summary>
        private string basicUser(Exchange ctx)
        {
            if (!ctx.Secure)
            {
                replyText(ctx, 403, "SSL is required");
                return null;
            }
            string auth = ctx.Headers["Authorization"];
            if (auth != null && auth.StartsWith("Basic "))
            {
                string[] pair = Encoding.UTF8.GetString(Convert.FromBase64String(auth.Substring(6))).Split(new char[] { ':' }, 2);
                if (pair.Length == 2 && accounts.Exists(a => a.Key == pair[0] && a.Value == pair[1]))
                {
                    return pair[0];
                }
            }
            ctx.ResponseHeaders["WWW-Authenticate"] = "Basic realm=\"stand-in\"";
            replyText(ctx, 401, "authentication required");
            return null;
        }

        /// <summary>
        /// The account of an access token that this server issued, or null after answering 401.
        /// No signature is checked: the consumer secret is not known here.
        /// </summary>
        private string oauthUser(Exchange ctx, string header)
        {
            string token, user;
            if (parseOAuth(header).TryGetValue("oauth_token", out token) && accessTokens.TryGetValue(token, out user))
            {
                return user;
            }
            replyText(ctx, 401, "invalid access token");
            return null;
        }

        private static Dictionary<string, string> parseOAuth(string header)
        {
            Dictionary<string, string> ret = new Dictionary<string, string>();
            if (header == null || !header.StartsWith("OAuth"))
            {
                return ret;
            }
            foreach (string field in header.Substring(5).Split(','))
            {
                string[] kv = field.Trim().Split(new char[] { '=' }, 2);
                if (kv.Length == 2)
                {
                    ret[Uri.UnescapeDataString(kv[0])] = Uri.UnescapeDataString(kv[1].Trim('"'));
                }
            }
            return ret;
        }

        private static Dictionary<string, string> parseForm(string text)
        {
            Dictionary<string, string> ret = new Dictionary<string, string>();
            foreach (string pair in text.Split('&'))
            {
                string[] kv = pair.Split(new char[] { '=' }, 2);
                if (kv.Length == 2)
                {
                    ret[Uri.UnescapeDataString(kv[0].Replace('+', ' '))] = Uri.UnescapeDataString(kv[1].Replace('+', ' '));
                }
            }
            return ret;
        }

        /// <summary>
        /// The form-data parts of a multipart body by name. Lines end with "\n" or "\r\n"; a body
        /// without its closing delimiter is truncated and has no parts.
        /// </summary>
        private static Dictionary<string, byte[]> multipart(string contentType, byte[] body)
        {
            Dictionary<string, byte[]> ret = new Dictionary<string, byte[]>();
            string boundary = contentType.Substring(contentType.IndexOf("boundary=") + 9).Trim('"');
            string text = Latin1.GetString(body);
            int end = text.LastIndexOf("--" + boundary + "--");
            if (end < 0)
            {
                return ret;
            }
            foreach (string segment in text.Substring(0, end).Split(new string[] { "--" + boundary }, StringSplitOptions.None))
            {
                string part = segment.StartsWith("\r\n") ? segment.Substring(2) : segment.StartsWith("\n") ? segment.Substring(1) : segment;
                int crlf = part.IndexOf("\r\n\r\n"), lf = part.IndexOf("\n\n");
                if (crlf < 0 && lf < 0)
                {
                    continue;
                }
                bool useLf = crlf < 0 || (lf >= 0 && lf < crlf);
                string headers = part.Substring(0, useLf ? lf : crlf);
                string content = part.Substring(useLf ? lf + 2 : crlf + 4);
                content = content.EndsWith("\r\n") ? content.Substring(0, content.Length - 2) : content.EndsWith("\n") ? content.Substring(0, content.Length - 1) : content;
                int n = headers.IndexOf("name=\"");
                if (n >= 0 && headers.Contains("Content-Disposition: form-data;"))
                {
                    string name = headers.Substring(n + 6, headers.IndexOf('"', n + 6) - n - 6);
                    ret[name] = Latin1.GetBytes(content);
                }
            }
            return ret;
        }

        private static string statusXml(Status s)
        {
            // Only id, created_at, text, screen_name and media_url are written. Twitter's status
            // XML carries many more fields, which a parser expecting them will not find here.
            return "<status><id>" + s.Id + "</id><created_at>" + s.Time.ToString("ddd MMM dd HH:mm:ss +0000 yyyy")
                + "</created_at><text>" + SecurityElement.Escape(s.Text) + "</text><user><screen_name>"
                + SecurityElement.Escape(s.ScreenName) + "</screen_name></user>"
                + (s.MediaUrl == null ? "" : "<media_url>" + s.MediaUrl + "</media_url>") + "</status>";
        }

        private static void replyStatuses(Exchange ctx, List<Status> list, int count)
        {
            StringBuilder sb = new StringBuilder("<statuses>");
            for (int i = list.Count - 1; i >= 0 && list.Count - i <= count; i--)
            {
                sb.Append(statusXml(list[i]));
            }
            replyXml(ctx, sb.Append("</statuses>").ToString());
        }

        /// <summary>
        /// Search answers with an Atom feed; the author is "screen_name (name)".
        /// </summary>
        private static void replySearch(Exchange ctx, List<Status> list, int count)
        {
            StringBuilder sb = new StringBuilder("<feed xmlns=\"http://www.w3.org/2005/Atom\">");
            for (int i = list.Count - 1; i >= 0 && list.Count - i <= count; i--)
            {
                string name = SecurityElement.Escape(list[i].ScreenName);
                // The display-name part repeats the screen name, as no separate display name is
                // kept.
                sb.Append("<entry><id>tag:search.twitter.com,2005:" + list[i].Id + "</id><title>" + SecurityElement.Escape(list[i].Text)
                    + "</title><author><name>" + name + " (" + name + ")</name></author></entry>");
            }
            replyXml(ctx, sb.Append("</feed>").ToString());
        }

        private static void replyXml(Exchange ctx, string xml)
        {
            reply(ctx, 200, "text/xml; charset=utf-8", Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"UTF-8\"?>" + xml));
        }

        private static void replyText(Exchange ctx, int code, string text)
        {
            reply(ctx, code, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes(text));
        }

        private static void reply(Exchange ctx, int code, string contentType, byte[] data)
        {
            ctx.Status = code;
            ctx.ResponseHeaders["Content-Type"] = contentType;
            ctx.Data = data;
        }
    }
}
