// Stand-in for the outside TwitOAuth library that TwitDialog calls; the real library is not to be had.
// It holds only the members TwitDialog uses and does the OAuth 1.0a work itself (HMAC-SHA1, oauth_callback
// "oob") over plain http, so the stand-in server in stubs/WebServices serves it through http_proxy.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;

namespace TwitOAuth
{
    public class TwitterUtils
    {
        private const string REQUEST_TOKEN_URL = "http://api.twitter.com/oauth/request_token";
        private const string AUTHORIZE_URL = "http://api.twitter.com/oauth/authorize";
        private const string ACCESS_TOKEN_URL = "http://api.twitter.com/oauth/access_token";
        private const string UPDATE_URL = "http://api.twitter.com/1/statuses/update.xml";
        private const string UPDATE_WITH_MEDIA_URL = "http://upload.twitter.com/1/statuses/update_with_media.xml";
        private const string VERIFY_CREDENTIALS_URL = "http://api.twitter.com/1/account/verify_credentials.xml";
        private const string YFROG_UPLOAD_URL = "http://yfrog.com/api/xauth_upload";

        private string requestToken = "";
        private string requestSecret = "";

        public TwitterUtils()
        {
        }

        /// <summary>
        /// The account is not needed by OAuth; TwitDialog hands it in all the same.
        /// </summary>
        public TwitterUtils(string username, string password)
        {
        }

        /// <summary>
        /// Gets a request token and returns the URL where the user authorizes it and reads the PIN.
        /// </summary>
        public string GetOAuthToken(string consumerKey, string consumerSecret)
        {
            Dictionary<string, string> extra = new Dictionary<string, string>();
            extra["oauth_callback"] = "oob";
            string auth = authorization("POST", REQUEST_TOKEN_URL, consumerKey, consumerSecret, "", "", extra, null);
            Dictionary<string, string> res = parseForm(send("POST", REQUEST_TOKEN_URL, auth, null, null, null));
            requestToken = res["oauth_token"];
            requestSecret = res["oauth_token_secret"];
            return AUTHORIZE_URL + "?oauth_token=" + Escape(requestToken);
        }

        /// <summary>
        /// Trades the request token and the PIN for an access token; on failure both stay as they were.
        /// </summary>
        public void GetOAuthAccessTokenWithPIN(string pin, string consumerKey, string consumerSecret, ref string accessToken, ref string accessSecret)
        {
            try
            {
                Dictionary<string, string> extra = new Dictionary<string, string>();
                extra["oauth_verifier"] = pin;
                string auth = authorization("POST", ACCESS_TOKEN_URL, consumerKey, consumerSecret, requestToken, requestSecret, extra, null);
                Dictionary<string, string> res = parseForm(send("POST", ACCESS_TOKEN_URL, auth, null, null, null));
                accessToken = res["oauth_token"];
                accessSecret = res["oauth_token_secret"];
            }
            catch (WebException)
            {
            }
        }

        public string UpdateStatusOAuth(string message, string consumerKey, string consumerSecret, string accessToken, string accessSecret)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            form["status"] = message;
            string auth = authorization("POST", UPDATE_URL, consumerKey, consumerSecret, accessToken, accessSecret, null, form);
            byte[] body = Encoding.UTF8.GetBytes("status=" + Escape(message));
            return send("POST", UPDATE_URL, auth, "application/x-www-form-urlencoded", body, null);
        }

        public string UpdateStatusWithImageOAuth(string message, byte[] image, string fileName, string contentType, string consumerKey, string consumerSecret, string accessToken, string accessSecret)
        {
            string boundary = Guid.NewGuid().ToString("N");
            MemoryStream body = new MemoryStream();
            writePart(body, boundary, "status", null, null, Encoding.UTF8.GetBytes(message));
            writePart(body, boundary, "media[]", fileName, contentType, image);
            writeText(body, "--" + boundary + "--\r\n");
            string auth = authorization("POST", UPDATE_WITH_MEDIA_URL, consumerKey, consumerSecret, accessToken, accessSecret, null, null);
            return send("POST", UPDATE_WITH_MEDIA_URL, auth, "multipart/form-data; boundary=" + boundary, body.ToArray(), null);
        }

        /// <summary>
        /// OAuth Echo upload: yfrog checks the signed verify_credentials request with Twitter.
        /// </summary>
        public string PostPictureAndMessageToYFrog(byte[] image, string title, string message, string consumerKey, string consumerSecret, string accessToken, string accessSecret, string key, string contentType)
        {
            string boundary = Guid.NewGuid().ToString("N");
            MemoryStream body = new MemoryStream();
            writePart(body, boundary, "media", title + ".png", contentType, image);
            writePart(body, boundary, "message", null, null, Encoding.UTF8.GetBytes(message));
            writePart(body, boundary, "key", null, null, Encoding.UTF8.GetBytes(key));
            writeText(body, "--" + boundary + "--\r\n");
            WebHeaderCollection headers = new WebHeaderCollection();
            headers["X-Auth-Service-Provider"] = VERIFY_CREDENTIALS_URL;
            headers["X-Verify-Credentials-Authorization"] = authorization("GET", VERIFY_CREDENTIALS_URL, consumerKey, consumerSecret, accessToken, accessSecret, null, null);
            return send("POST", YFROG_UPLOAD_URL, null, "multipart/form-data; boundary=" + boundary, body.ToArray(), headers);
        }

        /// <summary>
        /// RFC 3986 percent-encoding, as OAuth signs it.
        /// </summary>
        private static string Escape(string s)
        {
            StringBuilder sb = new StringBuilder();
            foreach (byte b in Encoding.UTF8.GetBytes(s))
            {
                char c = (char)b;
                if ((c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || (c >= '0' && c <= '9') || c == '-' || c == '.' || c == '_' || c == '~')
                {
                    sb.Append(c);
                }
                else
                {
                    sb.AppendFormat("%{0:X2}", b);
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// The OAuth Authorization header for one request, signed with HMAC-SHA1 over the oauth
        /// parameters and the form parameters of the body.
        /// </summary>
        private static string authorization(string method, string url, string consumerKey, string consumerSecret, string token, string tokenSecret, Dictionary<string, string> extra, Dictionary<string, string> form)
        {
            SortedDictionary<string, string> oauth = new SortedDictionary<string, string>(StringComparer.Ordinal);
            oauth["oauth_consumer_key"] = consumerKey;
            oauth["oauth_nonce"] = Guid.NewGuid().ToString("N");
            oauth["oauth_signature_method"] = "HMAC-SHA1";
            oauth["oauth_timestamp"] = ((long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds).ToString();
            oauth["oauth_version"] = "1.0";
            if (!string.IsNullOrEmpty(token))
            {
                oauth["oauth_token"] = token;
            }
            if (extra != null)
            {
                foreach (KeyValuePair<string, string> p in extra)
                {
                    oauth[p.Key] = p.Value;
                }
            }
            List<string> pairs = new List<string>();
            foreach (KeyValuePair<string, string> p in oauth)
            {
                pairs.Add(Escape(p.Key) + "=" + Escape(p.Value));
            }
            if (form != null)
            {
                foreach (KeyValuePair<string, string> p in form)
                {
                    pairs.Add(Escape(p.Key) + "=" + Escape(p.Value));
                }
            }
            pairs.Sort(StringComparer.Ordinal);
            string baseString = method + "&" + Escape(url) + "&" + Escape(string.Join("&", pairs.ToArray()));
            using (HMACSHA1 hmac = new HMACSHA1(Encoding.ASCII.GetBytes(Escape(consumerSecret) + "&" + Escape(tokenSecret))))
            {
                oauth["oauth_signature"] = Convert.ToBase64String(hmac.ComputeHash(Encoding.ASCII.GetBytes(baseString)));
            }
            List<string> fields = new List<string>();
            foreach (KeyValuePair<string, string> p in oauth)
            {
                fields.Add(Escape(p.Key) + "=\"" + Escape(p.Value) + "\"");
            }
            return "OAuth " + string.Join(", ", fields.ToArray());
        }

        private static void writeText(Stream s, string text)
        {
            byte[] b = Encoding.UTF8.GetBytes(text);
            s.Write(b, 0, b.Length);
        }

        private static void writePart(Stream s, string boundary, string name, string fileName, string contentType, byte[] data)
        {
            writeText(s, "--" + boundary + "\r\n");
            if (fileName == null)
            {
                writeText(s, "Content-Disposition: form-data; name=\"" + name + "\"\r\n\r\n");
            }
            else
            {
                writeText(s, "Content-Disposition: form-data; name=\"" + name + "\"; filename=\"" + fileName + "\"\r\n");
                writeText(s, "Content-Type: " + contentType + "\r\n\r\n");
            }
            s.Write(data, 0, data.Length);
            writeText(s, "\r\n");
        }

        /// <summary>
        /// Sends one request and returns the response text; a refusal comes back as a WebException.
        /// </summary>
        private static string send(string method, string url, string auth, string contentType, byte[] body, WebHeaderCollection headers)
        {
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
            req.Method = method;
            if (auth != null)
            {
                req.Headers["Authorization"] = auth;
            }
            if (headers != null)
            {
                req.Headers.Add(headers);
            }
            if (contentType != null)
            {
                req.ContentType = contentType;
            }
            req.ContentLength = body == null ? 0 : body.Length;
            if (body != null)
            {
                using (Stream s = req.GetRequestStream())
                {
                    s.Write(body, 0, body.Length);
                }
            }
            using (HttpWebResponse res = (HttpWebResponse)req.GetResponse())
            using (StreamReader sr = new StreamReader(res.GetResponseStream(), Encoding.UTF8))
            {
                return sr.ReadToEnd();
            }
        }

        private static Dictionary<string, string> parseForm(string text)
        {
            Dictionary<string, string> ret = new Dictionary<string, string>();
            foreach (string pair in text.Trim().Split('&'))
            {
                int i = pair.IndexOf('=');
                if (i > 0)
                {
                    ret[Uri.UnescapeDataString(pair.Substring(0, i))] = Uri.UnescapeDataString(pair.Substring(i + 1));
                }
            }
            return ret;
        }
    }
}
