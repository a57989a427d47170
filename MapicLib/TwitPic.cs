//参考元：http://code.google.com/intl/ja/apis/picasaweb/docs/2.0/developers_guide_protocol.html

using System;
using System.Text;
using System.Net;
using System.IO;
using System.Xml;
using System.Drawing;
using System.Drawing.Imaging;

namespace MapicLib {
    /// <summary>
    /// TwitPic用クラス
    /// Authenticate必要なので。
    /// </summary>
    public class TwitPic {
        private const string TWITPIC_UPLADO_API_URL = @"https://twitpic.com/api/upload"; //POST API
        private const string TWITPIC_UPLOAD_AND_POST_API_URL = @"https://twitpic.com/api/uploadAndPost"; //POST API

        /// <summary>
        /// Sent as form fields inside each upload body rather than as HTTP credentials.
        /// </summary>
        private string username;
        private string password;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="username"></param>
        /// <param name="password"></param>
        public TwitPic(string username, string password) {
            this.username = username;
            this.password = password;
        }

        /// <summary>
        /// 画像アップロード
        /// </summary>
        /// <param name="img">画像</param>
        /// <param name="message">メッセージ</param>
        /// <param name="title">タイトル</param>
        /// <returns>アップロードしたURL</returns>
        public string UploadImage(Image img, string message, string title) {
            // The temp file name comes from title, so title must be a valid file name; the same
            // name without the directory is sent as the upload's filename.
            string filePath = Path.GetTempPath() + title + ".png";
            try {
                //一時ファイルに保存
                img.Save(filePath, ImageFormat.Png);

                //アップロード
                byte[] binaryData = File.ReadAllBytes(filePath);
                string filecontent = "image/png";
                string url;
                // Any failure, whether a false result or an exception, makes the method return an
                // empty string; the finally block removes the temp file in every case.
                if (!uploadPhoto(binaryData, message, title + ".png", filecontent, out url))
                    url = "";

                return url;
            } catch {
                if (File.Exists(filePath))
                    File.Delete(filePath);
                return "";
            } finally {
                //一時ファイルを削除
                try {
                    if (File.Exists(filePath))
                        File.Delete(filePath);
                } catch { }
            }
        }

        /// <summary>
        /// 画像ファイルをアップロード
        /// </summary>
        /// <param name="binaryImageData">画像ファイルのバイト配列</param>
        /// <param name="tweetMessage">Twitterでつぶやく文章</param>
        /// <param name="filename">アップロードするファイル名（拡張子含む場合がある。登録はされない。）</param>
        /// <param name="filecontent">コンテントタイプ</param>
        /// <param name="uploadUrl">アップロードした画像のURL</param>
        /// <returns></returns>
        private bool uploadPhoto(byte[] binaryImageData, string tweetMessage, string filename, string filecontent, out string uploadUrl) {
            // Preset so the out value is empty on every failure path.
            uploadUrl = "";

            //リクエストの初期化
            string boundary = Guid.NewGuid().ToString();
            // A null or empty message selects the upload-only endpoint and omits the message part;
            // otherwise the upload-and-post endpoint is used.
            string url = string.IsNullOrEmpty(tweetMessage)?TWITPIC_UPLADO_API_URL:TWITPIC_UPLOAD_AND_POST_API_URL;

            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
            // ISO-8859-1 maps each byte 0-255 to the char with the same code and back, so the
            // image bytes pass unchanged through GetString and the later GetBytes: byte 0xFF
            // becomes 'ÿ' and returns as 0xFF. Username and password characters outside that range
            // come out as '?'.
            string enc = "iso-8859-1";

            request.PreAuthenticate = true;
            request.AllowWriteStreamBuffering = true;
            request.ContentType = string.Format("multipart/form-data; boundary={0}", boundary);
            request.Method = "POST";

            // Each part opens with the boundary line; only the closing delimiter carries the
            // trailing dashes.
            string boundaryLine = string.Format("--{0}", boundary);
            string endBoundaryLine = string.Format("--{0}--", boundary);

            //投稿するデータを作成
            using (MemoryStream postData = new MemoryStream()) {

                //ファイルパート
                StringBuilder sbfile = new StringBuilder();
                sbfile.AppendLine(boundaryLine);
                string contentType = filecontent;
                string file_header = string.Format("Content-Disposition: form-data; name=\"{0}\"; filename=\"{1}\"", "media", filename);
                string file_data = Encoding.GetEncoding(enc).GetString(binaryImageData);

                sbfile.AppendLine(file_header);
                sbfile.AppendLine(string.Format("Content-Type: {0}", contentType));
                sbfile.AppendLine();
                // AppendLine adds the newline that separates the file bytes from the next boundary
                // line.
                sbfile.AppendLine(file_data);

                //残り
                sbfile.AppendLine(boundaryLine);
                sbfile.AppendLine(string.Format("Content-Disposition: form-data; name=\"{0}\"", "username"));
                sbfile.AppendLine();
                sbfile.AppendLine(username);
                sbfile.AppendLine(boundaryLine);
                sbfile.AppendLine(string.Format("Content-Disposition: form-data; name=\"{0}\"", "password"));
                sbfile.AppendLine();
                sbfile.AppendLine(password);

                // footer holds the file part and both credential parts, which are written first.
                byte[] footer = Encoding.GetEncoding(enc).GetBytes(sbfile.ToString());

                postData.Write(footer, 0, footer.Length);

                // The message header is Latin-1 but its body is UTF-8, so text such as Japanese
                // reaches the server as UTF-8 bytes. Its trailing newline comes before the closing
                // delimiter.
                if(!string.IsNullOrEmpty(tweetMessage))
                {
                    //残り
                    StringBuilder sbMsgHeader = new StringBuilder();
                    sbMsgHeader.AppendLine(boundaryLine);
                    sbMsgHeader.AppendLine(string.Format("Content-Disposition: form-data; name=\"{0}\"", "message"));
                    sbMsgHeader.AppendLine();

                    byte[] msgAppend1 = Encoding.GetEncoding(enc).GetBytes(sbMsgHeader.ToString());
                    postData.Write(msgAppend1, 0, msgAppend1.Length);    //書き込み

                    StringBuilder sbMsgBody = new StringBuilder();
                    sbMsgBody.AppendLine(tweetMessage);

                    byte[] msgAppend2 = Encoding.UTF8.GetBytes(sbMsgBody.ToString());
                    postData.Write(msgAppend2, 0, msgAppend2.Length);    //書き込み
                }

                //最後の境界線を付加
                StringBuilder sblastfile = new StringBuilder();
                sblastfile.AppendLine(endBoundaryLine);

                byte[] tail = Encoding.GetEncoding(enc).GetBytes(sblastfile.ToString());

                postData.Write(tail, 0, tail.Length);

                //投稿データ
                postData.Seek(0, SeekOrigin.Begin);
                byte[] binData = new byte[postData.Length];
                postData.Read(binData, 0, binData.Length);
                postData.Dispose();

                request.ContentLength = binData.Length;
                try {
                    using (Stream reqStrm = request.GetRequestStream()) {
                        reqStrm.Write(binData, 0, binData.Length);
                        using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                        using (StreamReader stReader = new StreamReader(response.GetResponseStream())) {
                            string strResponse = stReader.ReadToEnd();

                            //結果（URLなど）取得
                            XmlDocument xml = new XmlDocument();
                            xml.LoadXml(strResponse);
                            // The root rsp element must carry a status attribute; without it stat
                            // stays empty and the result is false.
                            XmlNode node = xml.SelectSingleNode("rsp");
                            string stat = "";

                            foreach(XmlAttribute attr in node.Attributes) {
                                if(attr.Name.Equals("status")) {
                                    stat = attr.Value;
                                }
                            }

                            // The comparison ignores case, so "ok" and "OK" both count as success.
                            bool stateOK = stat.ToUpperInvariant().Equals("OK");
                            if(stateOK) {
                                // A success reply without a mediaurl child throws, and the catch
                                // turns that into false with uploadUrl still empty.
                                XmlNode urlnode = node.SelectSingleNode("mediaurl");
                                string url2 = urlnode.InnerText;
                                uploadUrl = url2;
                                Console.WriteLine("{0} {1}", stat, url2);
                            }
                            return stateOK;
                        }
                    }
                } catch {
                    // Network errors, HTTP error statuses and malformed XML all end here as false.
                    return false;
                }
            }
        }

        /// <summary>
        /// Post送信用Encode
        /// </summary>
        /// <param name="s"></param>
        /// <param name="enc"></param>
        /// <returns></returns>
        private string UriEncode(string s, Encoding enc) {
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
