/*
 * Reads and posts short status messages over HTTP and turns the XML replies into display strings
 * of the form "screen_name > text". Each timeline method builds a GET request, attaches the shared
 * credential, fetches the body through getXML and converts it with getStringFromXml. SearchMessage
 * parses an Atom feed itself. Post sends text URL-encoded by UriEncode in the query string. Errors
 * from requests and parsing reach the caller.
 */
using System;
using System.Text;
using System.Net;
using System.IO;
using System.Xml;
using System.Collections;

namespace MapicLib {
    /// <summary>
    /// Twitter用クラス
    /// </summary>
    public class Twitter {
        private const string PUBLIC_TIMELINE = @"https://api.twitter.com/1/statuses/public_timeline.xml";
        private const string USER_TIMELINE = @"https://api.twitter.com/1/statuses/user_timeline.xml";
        private const string HOME_TIMELINE = @"https://api.twitter.com/1/statuses/home_timeline.xml";
        private const string FRIEND_TIMELINE = @"https://api.twitter.com/1/statuses/friends_timeline.xml";
        private const string UPDATE = @"https://api.twitter.com/1/statuses/update.xml";
        private const string MENTION = @"https://api.twitter.com/1/statuses/mentions.xml";

        private const string SEARCH = @"https://api.twitter.com/1/search.atom";

        private string userName;
        private string password;

        /// <summary>
        /// Stays null when the user name or password is empty, and then every request goes out
        /// without credentials.
        /// </summary>
        private NetworkCredential nc;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        public Twitter(string userName, string password) {
            this.userName = userName;
            this.password = password;
            
            if (!string.IsNullOrEmpty(this.userName) && !string.IsNullOrEmpty(this.password)) {
                //アカウントが有効ならば
                nc = new NetworkCredential(this.userName, this.password);
            }
        }

        /// <summary>
        /// public timeline取得
        /// </summary>
        /// <returns></returns>
        public string[] GetPublicTimeLine() {
            try {
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(PUBLIC_TIMELINE);
                req.Method = "GET";

                req.Credentials = nc;

                XmlDocument doc = getXML(req);

                return getStringFromXml(doc);
            } catch (Exception ex) {
                throw ex;
            }
        }

        /// <summary>
        /// ツイートを検索
        /// </summary>
        /// <param name="message">クエリ</param>
        /// <param name="count">数</param>
        /// <returns></returns>
        public string[] SearchMessage(string message, int count) {
            try {
                // Clamps count into 1..100: 0 becomes 1 and 250 becomes 100.
                count = Math.Min(Math.Max(count, 1), 100);
                // The query text is encoded by UriEncode, and count goes into the rpp parameter.
                string url = string.Format("{0}?q={1}&rpp={2}", SEARCH, UriEncode(message, Encoding.UTF8),count);

                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
                req.Method = "GET";
                req.UserAgent = "Mozilla/4.0 (compatible; MSIE 6.0; Windows XP)";

                XmlDocument doc = getXML(req);
                //検索結果はAtomフィードで返る（作者名は "screen_name (名前)"）
                XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
                // Atom elements sit in a default namespace, so XPath needs a mapped prefix to
                // match them; unprefixed names would select nothing.
                ns.AddNamespace("a", "http://www.w3.org/2005/Atom");
                ArrayList al = new ArrayList();
                foreach (XmlNode entry in doc.SelectNodes("/a:feed/a:entry", ns)) {
                    // Keeps the text before the first space of the author name; an entry lacking
                    // author or title throws NullReferenceException.
                    string user = entry.SelectSingleNode("a:author/a:name", ns).InnerText.Split(' ')[0];
                    al.Add(user + " > " + entry.SelectSingleNode("a:title", ns).InnerText);
                }
                // Entries keep feed order; a feed with no entries gives an empty array.
                return (string[])al.ToArray(typeof(string));
            } catch (Exception ex) {
                throw ex;
            }
        }

        /// <summary>
        /// user timeline取得
        /// </summary>
        /// <returns></returns>
        public string[] GetUserTimeLine() {
            try {
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(USER_TIMELINE);
                req.Method = "GET";

                req.Credentials = nc;

                XmlDocument doc = getXML(req);

                return getStringFromXml(doc);
            } catch (Exception ex) {
                throw ex;
            }
        }

        /// <summary>
        /// friends timeline取得
        /// </summary>
        /// <returns></returns>
        public string[] GetFriendsTimeLine() {
            try {
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(FRIEND_TIMELINE);
                req.Method = "GET";

                req.Credentials = nc;

                XmlDocument doc = getXML(req);

                return getStringFromXml(doc);
            } catch (Exception ex) {
                throw ex;
            }
        }

        /// <summary>
        /// home timeline取得
        /// </summary>
        /// <returns></returns>
        public string[] GetHomeTimeLine() {
            try {
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(HOME_TIMELINE);
                req.Method = "GET";

                req.Credentials = nc;

                XmlDocument doc = getXML(req);

                return getStringFromXml(doc);
            } catch (Exception ex) {
                throw ex;
            }
        }

        /// <summary>
        /// mention取得
        /// </summary>
        /// <returns></returns>
        public string[] GetMention() {
            try {
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(MENTION);
                req.Method = "GET";

                req.Credentials = nc;

                XmlDocument doc = getXML(req);

                return getStringFromXml(doc);
            } catch (Exception ex) {
                throw ex;
            }
        }

        /// <summary>
        /// ツイートする
        /// </summary>
        /// <param name="message"></param>
        /// <returns></returns>
        public bool Post(string message) {
            // Length counts UTF-16 code units: 140 characters pass, and 141 return false without
            // sending anything. A null message throws NullReferenceException.
            if (message.Length > 140)
                return false;

            try {
                // The status travels in the query string of the POST, and the body stays empty.
                string url = UPDATE + "?status=" + UriEncode(message, Encoding.UTF8);

                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
                req.Method = "POST";

                req.Credentials = nc;

                // The parsed reply is discarded; true means only that the request and the XML
                // parse did not throw.
                getXML(req);

                return true;
            } catch (Exception ex) {
                throw ex;
            }
        }

        /// <summary>
        /// xmlデータ取得
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        private XmlDocument getXML(HttpWebRequest req) {
            try {
                // GetResponse throws WebException for error statuses. Otherwise the whole body is
                // decoded as UTF-8 and parsed, and malformed text throws XmlException.
                using (HttpWebResponse res = (HttpWebResponse)req.GetResponse())
                using (StreamReader sr = new StreamReader(res.GetResponseStream(), Encoding.UTF8)) {
                    string resString = sr.ReadToEnd();
                    sr.Close();
                    res.Close();

                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(resString);
                    return doc;
                }
            } catch (Exception ex) {
                throw ex;
            }
        }

        private void ShowXmlNodes(XmlNode xn, int generation) {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < generation; i++)
                sb.Append(" ");
            Console.WriteLine(sb.ToString() + "{0} : {1}", xn.Name, xn.Value);
            if (xn.HasChildNodes) {
                foreach (XmlNode sn in xn.ChildNodes) {
                    ShowXmlNodes(sn, generation + 1);
                }
            }
        }

        /// <summary>
        /// XMLから文字列取得
        /// </summary>
        /// <param name="xml"></param>
        /// <returns></returns>
        private string[] getStringFromXml(XmlDocument xml) {
            try {
                // Each status element under the root statuses becomes "screen_name > text";
                // screen_name "abc" and text "hi" give "abc > hi". A missing child throws
                // NullReferenceException, and no matches give an empty array.
                XmlNodeList nodes = xml.SelectNodes("/statuses/status");

                ArrayList al = new ArrayList();
                foreach (XmlNode node in nodes) {
                    XmlNode text = node.SelectSingleNode("text");
                    XmlNode user = node.SelectSingleNode("user/screen_name");
                    al.Add(user.InnerText + " > " + text.InnerText);
                }

                string[] ret = new string[al.Count];
                for (int i = 0; i < ret.Length; i++) {
                    ret[i] = (string)al[i];
                }

                return ret;
            } catch (Exception ex) {
                throw ex;
            }
        }

        /// <summary>
        /// Post送信用Encode
        /// </summary>
        /// <param name="s"></param>
        /// <param name="enc"></param>
        /// <returns></returns>
        private string UriEncode(string s, Encoding enc) {
            // Percent-encodes the bytes of s in the given encoding. A space becomes '+', only ',',
            // '.' and '_' stay literal, and every other byte, letters and digits included, becomes
            // %XX in uppercase hex. "a b" yields "%61+%62", and UTF-8 "あ" yields "%E3%81%82".
            StringBuilder sb = new StringBuilder();
            foreach (byte b in enc.GetBytes(s)) {
                if (b == (byte)' ') {
                    sb.Append('+');
                } else if ((b == (byte)',') ||
                        (b == (byte)'.') ||
                        (b == (byte)'_')) {
                    sb.Append((char)b);
                } else {
                    sb.Append(string.Format("%{0:X2}", b));
                }
            }
            return sb.ToString();
        }
    }

}
