//參考元：http://photozou.jp/api
//http://support1.photozou.jp/developers/featuredevelop/ver2/upload_api/
//POST API

using System;
using System.Collections.Generic;
using System.Text;
using System.Net;
using System.IO;
using System.Xml;

namespace MapicLib {
    /// <summary>
    /// 写真蔵用クラス
    /// </summary>
    public class PhotoZo {
        private const string PHOTOZO_NOP = @"https://api.photozou.jp/rest/nop";
		private const string PHOTOZO_PHOTO_ADD = @"https://api.photozou.jp/rest/photo_add";
		private const string PHOTOZO_PHOTO_ADD_ALBUM = @"https://api.photozou.jp/rest/photo_add_album";
		private const string PHOTOZO_PHOTO_ADD_TAG = @"https://api.photozou.jp/rest/photo_add_tag";
		private const string PHOTOZO_PHOTO_ALBUM = @"https://api.photozou.jp/rest/photo_album";
		private const string PHOTOZO_PHOTO_COMMENT = @"https://api.photozou.jp/rest/photo_comment";
		private const string PHOTOZO_EDIT_ALBUM = @"https://api.photozou.jp/rest/photo_edit_album";
		private const string PHOTOZO_PHOTO_INFO = @"https://api.photozou.jp/rest/photo_info";
		private const string PHOTOZO_LIST_PUBLIC = @"https://api.photozou.jp/rest/photo_list_public";
		private const string PHOTOZO_USER_INFO = @"https://api.photozou.jp/rest/user_info";
		private const string PHOTOZO_USER_GROUP = @"https://api.photozou.jp/rest/user_group";
		private const string PHOTOZO_SEARCH_PUBLIC = @"https://api.photozou.jp/rest/search_public";

        private string userName;
        private string password;

        /// <summary>
        /// Built once from the constructor arguments and attached to every request as HTTP
        /// credentials.
        /// </summary>
        private NetworkCredential nc;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="userName"></param>
        /// <param name="password"></param>
        public PhotoZo(string userName, string password) {
            this.userName = userName;
            this.password = password;
            nc = new NetworkCredential(userName, password);
        }

        /// <summary>
        /// NOPアクセス（認証テスト）
        /// </summary>
        /// <returns></returns>
        public bool AccessNOP() {
            // Sends an empty POST to the nop endpoint and reports true only when the root rsp
            // element's stat attribute is exactly "ok". An HTTP error status surfaces as a
            // WebException from GetXMLResponce, and a reply without that attribute throws
            // NullReferenceException.
            try {
                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(PHOTOZO_NOP);
                req.Method = "POST";

                req.Credentials = nc;

                XmlDocument doc = GetXMLResponce(req);

                XmlNode attr = doc.SelectSingleNode("rsp/@stat");
                if (attr.Value.Equals("ok"))
                    return true;
                else
                    return false;

            } catch {
                // A bare throw rethrows with the original stack trace intact.
                throw;
            }
        }


        /// <summary>
        /// 画像アップロード
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="param">POST用パラメーター</param>
        /// <returns></returns>
        public string PostImage(string fileName, string albumId, IDictionary<string, string> param) {
            try {
                // The multipart boundary is the tick count written in decimal digits.
                string boundary = Environment.TickCount.ToString();

                // Takes the text after the last dot, lowercased: "Photo.JPG" yields "jpg". A name
                // with no dot makes LastIndexOf return -1, so the whole name is compared.
                string ext = fileName.Substring(fileName.LastIndexOf('.')+1).ToLower();
                string imgType;
                switch (ext) {
                    case "jpg":
                    case "jpeg":
                        imgType = "image/jpg";
                        break;
                    case "gif":
                        imgType = "image/gif";
                        break;
                    case "png":
                        imgType = "image/png";
                        break;
                    case "bmp":
                        imgType = "image/bmp";
                        break;
                    default:
                        // An unsupported extension returns an empty string before any request is
                        // created.
                        return "";
                }

                HttpWebRequest req = (HttpWebRequest)WebRequest.Create(PHOTOZO_PHOTO_ADD);
                req.Method = "POST";

                req.Credentials = nc;
                req.ContentType = "multipart/form-data; boundary=" + boundary;

                // Body layout: a boundary line, the album_id part, then one part per param entry,
                // each closed by a boundary line that also opens the next part, ending with the
                // photo part's headers. The file bytes and the closing delimiter are written
                // separately.
                StringBuilder sb = new StringBuilder();
                sb.AppendFormat("--{0}", boundary);
                sb.AppendLine();
                sb.AppendLine("Content-Disposition: form-data; name=\"album_id\"");
                sb.AppendLine();
                sb.AppendLine(albumId);

                sb.AppendLine(string.Format("--{0}", boundary));
                // Parts follow the dictionary's enumeration order; an empty dictionary puts the
                // photo part directly after album_id.
                foreach (string key in param.Keys) {
                    sb.AppendLine(string.Format("Content-Disposition: form-data; name=\"{0}\"", key));
                    sb.AppendLine();
                    sb.AppendLine(param[key]);
                    sb.AppendLine(string.Format("--{0}", boundary));
                }
                sb.AppendLine(string.Format("Content-Disposition: form-data; name=\"photo\"; filename=\"{0}\"", Path.GetFileName(fileName)));
                sb.AppendLine(string.Format("Content-Type: {0}", imgType));
                sb.AppendLine();

                // Headers and field values are encoded as UTF-8, so non-ASCII file names and
                // values are sent in that encoding.
                byte[] bin0 = Encoding.UTF8.GetBytes(sb.ToString());
                // The leading CRLF ends the file data so the closing delimiter starts on its own
                // line.
                byte[] bin1 = Encoding.UTF8.GetBytes(string.Format("\r\n--{0}--\r\n", boundary));   //最後

                using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read)) {
                    // ContentLength must equal the exact number of bytes written and must be set
                    // before GetRequestStream. For example, 300 header bytes, a 10000-byte file
                    // and 40 trailer bytes give 10340.
                    req.ContentLength = bin0.Length + fs.Length + bin1.Length;  //ヘッダ

                    using (Stream strm = req.GetRequestStream()) {
                        strm.Write(bin0, 0, bin0.Length);

                        const int bufSize = 4096;
                        byte[] buf = new byte[bufSize];
                        int pos = 0;

                        //ファイル出力
                        do {
                            // Copies in 4096-byte chunks until Read returns 0; a 10000-byte file
                            // is read as 4096, 4096, 1808 and then 0.
                            pos = fs.Read(buf, 0, buf.Length);
                            if (pos > 0)
                                strm.Write(buf, 0, pos);
                        } while (pos > 0);


                        strm.Write(bin1, 0, bin1.Length);
                        strm.Close();
                        fs.Close();
                    }
                }

                //結果取得
                XmlDocument doc = GetXMLResponce(req);

                XmlNode attr = doc.SelectSingleNode("rsp/@stat");
                // On success the text of rsp/url is returned. A success reply without that element
                // throws NullReferenceException, and any other stat yields an empty string.
                if (attr.Value.Equals("ok")) {
                    XmlNode elem = doc.SelectSingleNode("rsp/url");
                    return elem.InnerText;
                } else
                    return "";


            } catch {
                throw;
            }
        }

        /// <summary>
        /// リクエスト送信
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        /// <exception cref="Exception"></exception>
        private XmlDocument GetXMLResponce(HttpWebRequest req) {
            try {
                // GetResponse throws WebException for error statuses before anything is parsed.
                // Otherwise the whole body is read as UTF-8 and loaded into an XmlDocument, so
                // malformed text throws XmlException.
                using (HttpWebResponse res = (HttpWebResponse)req.GetResponse())
                using (StreamReader sr = new StreamReader(res.GetResponseStream(), Encoding.UTF8)) {
                    string resString = sr.ReadToEnd();
                    sr.Close();
                    res.Close();

                    XmlDocument doc = new XmlDocument();
                    doc.LoadXml(resString);
                    return doc;
                }
            } catch {
                throw;
            }
        }
    }
}
