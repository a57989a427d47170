/*
 * Shows a modal dialog that posts the map bitmap given in Bmp, with a message, either as a tweet
 * through Twitter's OAuth API or to an image host chosen in postGroup. The post button disables
 * the form, checks the message length, runs the branch for the checked radio button and then
 * re-enables the form; branches that succeed close the dialog. OAuth posting gets the app's
 * consumer pair from GetConsumerString and a token pair from GetAccessToken, which runs a browser
 * PIN flow once and then reuses the pair stored in ACCESSTOKEN_FILE. On load the account boxes are
 * filled from twitdata.dat, and on close they are written back there when checkSaveAccount is
 * ticked. Bmp and Title must be set before the post button is used, because every upload path
 * reads them.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.Diagnostics;
using System.IO;
using System.Xml;

namespace Mapic
{
    public partial class TwitDialog : Form
    {
        /// <summary>アクセストークン保存ファイル</summary>
        private static readonly string ACCESSTOKEN_FILE = Application.StartupPath + "\\twittoken.dat";

        #region フィールド
        /// <summary>Mapicの描画領域</summary>
        public Bitmap Bmp = null;
        /// <summary>PNGファイル名用のタイトル</summary>
        public string Title;
        #endregion
        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TwitDialog()
        {
            // Builds the controls and wires up Load, FormClosed and the click handlers; the
            // account boxes stay empty until TwitDialog_Load runs.
            InitializeComponent();
        }
        #endregion

        #region アクションイベント
        /// <summary>
        /// キャンセルボタンをクリックした時の処理
        /// </summary>
        private void cancelbtn_Click(object sender, EventArgs e)
        {
            // Closing still raises FormClosed, so when checkSaveAccount is ticked the account is
            // saved even on cancel.
            this.Close();
        }
        /// <summary>
        /// 投稿ボタンをクリックした時の処理
        /// </summary>
        private void sendTwitPic_Click(object sender, EventArgs e)
        {
            //投稿中はダイアログをいじらせない
            this.Enabled = false;
            //入力値を格納
            string twitname = accountBox.Text;
            string twitpassword = passwordBox.Text;
            // With the designer defaults postTwitter is checked and postGroup is hidden, so a
            // click takes the else branch with the 140-character limit unless the radio buttons
            // are changed.
            string msg = msgBox.Text;
            //画像投稿サイトに投稿する場合
            if (!postTwitter.Checked)
            {
                // The image-host branches allow at most 90 characters, so a 91-character message
                // goes straight to the "too long" box and nothing is uploaded.
                if (msg.Length <= 90)
                {
                    //フォト蔵に投稿する場合
                    if (this.postPhotozou.Checked)
                    {
                        //フォト蔵に投稿する場合には一時画像を作ってTwitterで共有ツールを動作させる必要あり
                        try
                        {
                            //Temp フォルダにPNGファイル名で一時ファイル生成
                            string tempfile = Path.GetTempPath() + this.Title + ".png";
                            // The bitmap is written to the system temp folder as Title plus .png
                            // so that PhotozoDialog can read it through FileName; if Save throws,
                            // the outer catch reports it.
                            this.Bmp.Save(tempfile, ImageFormat.Png);
                            //フォト蔵投稿用ダイアログを生成して、画像の投稿を実行させる
                            using (PhotozoDialog photozo = new PhotozoDialog())
                            {
                                photozo.StartPosition = FormStartPosition.CenterParent;
                                photozo.Comment = msg;
                                photozo.Title = this.Title;
                                photozo.FileName = tempfile;
                                photozo.EditSetting = editSetting.Checked;
                                // The tag is passed only when the hidden tagCheck box is ticked;
                                // otherwise TagMessage keeps whatever PhotozoDialog sets by
                                // default.
                                if (tagCheck.Checked)
                                {
                                    photozo.TagMessage = "mapic";
                                }
                                // ShowDialog blocks until the upload dialog closes, and only an OK
                                // result is treated as a finished upload whose Url can be used.
                                DialogResult res = photozo.ShowDialog();
                                if (res == DialogResult.OK)
                                {
                                    try
                                    {
                                        // The tweet text is the uploaded URL, a space, then the
                                        // message; for msg "hi" it is Url + " hi". It is never
                                        // empty, so TwitWithOAuth posts as soon as it has a token
                                        // and closes this form on success.
                                        TwitWithOAuth(twitname, twitpassword, photozo.Url + " " + msg);
                                    }
                                    catch (Exception ex)
                                    {
                                        // Tweet failures are caught here instead of in the outer
                                        // catch, so the temp file deletion below still runs.
                                        MessageBox.Show("Twitterへの投稿に失敗しました：" + ex.Message,
                                            "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                    }
                                }
                                else
                                {
                                    MessageBox.Show("画像の送信に失敗しました",
                                        "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                }
                            }
                            //一時ファイル削除
                            if (File.Exists(tempfile))
                            {
                                // The file is deleted after the using block has disposed the
                                // upload dialog, once the tweet has been posted or has failed.
                                File.Delete(tempfile);
                            }
                        }
                        catch (Exception e2)
                        {
                            // Reports failures from saving the PNG, from showing the upload dialog
                            // or from deleting the file; the form stays open so the user can try
                            // again.
                            MessageBox.Show("画像の送信に失敗しました : " + e2.Message,
                                "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }

                    }
                    //yfrogに投稿する場合
                    else if (this.postYfrog.Checked)
                    {
                        // The upload endpoint is stored encoded in a resource and decoded with a
                        // fixed StringEncode key before each use.
                        MapicLib.StringEncode se = new MapicLib.StringEncode(8823);
                        string yfrogUrl = se.Decode(Mapic.Properties.Resources.yfrog);
                        // This path gives the typed account name and password to MapicLib.YFrog
                        // and does not read the OAuth token file.
                        MapicLib.YFrog yf = new MapicLib.YFrog(twitname, twitpassword);
                        string url = yf.UploadImage(Bmp, msg, this.Title, yfrogUrl);
                        // An empty string from UploadImage signals failure; any other value is
                        // treated as the page URL that can be opened.
                        if (!url.Equals(""))
                        {
                            DialogResult res = MessageBox.Show("画像の送信に成功しました。ブラウザでURLを開きますか？",
                                "投稿成功", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            if (res == DialogResult.Yes)
                            {
                                try
                                {
                                    // Process.Start passes the URL to the shell's default handler,
                                    // and any error there is shown only as the generic message
                                    // below.
                                    Process.Start(url);
                                }
                                catch
                                {
                                    MessageBox.Show("ブラウザを開けません。",
                                        "起動失敗", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                }
                            }
                            // Enabled is restored before Close; the handler's last line sets it
                            // again once control comes back.
                            this.Enabled = true;
                            this.Close();
                        }
                        else
                        {
                            // On failure the dialog stays open with the inputs kept, so the user
                            // can retry.
                            MessageBox.Show("画像の送信に失敗しました",
                                "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }
                    }
                    //Twitpicに投稿する場合
                    else
                    {
                        // Same flow as the yfrog branch but through MapicLib.TwitPic, which takes
                        // the typed credentials and no endpoint argument.
                        MapicLib.TwitPic tp = new MapicLib.TwitPic(twitname, twitpassword);
                        string url = tp.UploadImage(Bmp, msg, this.Title);
                        // As with yfrog, an empty returned URL means the upload failed.
                        if (!url.Equals(""))
                        {
                            DialogResult res = MessageBox.Show("画像の送信に成功しました。ブラウザでURLを開きますか？",
                                "投稿成功", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            if (res == DialogResult.Yes)
                            {
                                try
                                {
                                    Process.Start(url);
                                }
                                catch
                                {
                                    MessageBox.Show("ブラウザを開けません。",
                                        "起動失敗", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                                }
                            }
                            this.Enabled = true;
                            this.Close();
                        }
                        else
                        {
                            MessageBox.Show("画像の送信に失敗しました",
                                "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }
                    }
                }
                else
                {
                    // An over-long message is rejected before any file or network work is done.
                    MessageBox.Show("メッセージが長すぎます",
                        "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            //つぶやきを投稿する場合
            else
            {
                // The tweet branch allows up to 140 characters: 140 passes, 141 shows the "too
                // long" box.
                if (msg.Length <= 140)
                {
                    try
                    {
                        // This calls TwitImageWithOAuth, so the tweet carries the bitmap as a PNG
                        // attachment along with msg.
                        TwitImageWithOAuth(twitname, twitpassword, msg);                        
                    }
                    catch (Exception e2)
                    {
                        // Exceptions from the OAuth posting, including ones rethrown after the
                        // temp file has been cleaned up, end up here, and the form stays open.
                        MessageBox.Show("Twitterへの投稿に失敗しました：" + e2.Message,
                            "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
                else
                {
                    MessageBox.Show("メッセージが長すぎます",
                        "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
            //ダイアログを再度いじれるようにする
            this.Enabled = true;
        }

        /// <summary>
        /// Twitterアカウントの保存を行う
        /// </summary>
        /// <returns>保存成功時: true, 失敗時： false </returns>
        private bool saveTwitterAccount()
        {
            // Writes the older layout: ten ASCII digits of the key, one length byte, the UTF-8
            // user name, then the encoded password up to the end of the file.
            string datfile = Application.StartupPath + "\\twitdata.dat";
            try
            {
                // FileMode.Create replaces any existing file, so only the latest account is kept.
                using (FileStream fs = new FileStream(datfile, FileMode.Create))
                {
                    //秘密鍵となる乱数
                    uint key = (uint)(DateTime.Now.Ticks);
                    // The key is the low 32 bits of the current tick count, so each save encodes
                    // the password under a new key, and that key is stored in the file itself.
                    MapicLib.StringEncode se = new MapicLib.StringEncode(key);
                    //パスワード暗号化
                    byte[] pw = se.Encode(passwordBox.Text);
                    //ユーザ名、秘密鍵保存形式を作成
                    string keystr = string.Format("{0:D10}", key);
                    // D10 pads to ten digits, and every uint fits because its largest value has
                    // ten digits; key 12345 is written as 0000012345, so a reader can always take
                    // exactly 10 bytes.
                    byte[] keystrbyte = Encoding.UTF8.GetBytes(keystr);
                    byte[] usrnamebyte = Encoding.UTF8.GetBytes(this.accountBox.Text);
                    //ファイルに記録
                    fs.Write(keystrbyte, 0, keystrbyte.Length);
                    // The length prefix is a single byte, so it can describe names of up to 255
                    // UTF-8 bytes.
                    fs.WriteByte((byte)(usrnamebyte.Length));
                    fs.Write(usrnamebyte, 0, usrnamebyte.Length);
                    // The password fills the rest of the file, and the reader works out its length
                    // from the file size.
                    fs.Write(pw, 0, pw.Length);
                    fs.Close();
                    return true;
                }
            }
            catch
            {
                // Any I/O or encoding failure comes back only as false, with no detail.
                return false;
            }
        }

        /// <summary>
        /// Twitterアカウントの保存を行う
        /// </summary>
        /// <param name="name">秘密鍵としてユーザ名を使用する</param>
        /// <returns>保存成功時: true, 失敗時： false </returns>
        private bool saveTwitterAccount2(string name)
        {
            // Newer layout: one length byte, the UTF-8 name, then the encoded password. No key is
            // stored because it is rebuilt from the name. FileMode.Create overwrites any earlier
            // file.
            string datfile = Application.StartupPath + "\\twitdata.dat";
            try
            {
                using (FileStream fs = new FileStream(datfile, FileMode.Create))
                {
                    byte[] nameByte = Encoding.UTF8.GetBytes(name);
                    //暗号化を行う
                    UInt32 key = 0;
                    for (int i = 0; i < nameByte.Length; i++)
                    {
                        // The key is a sum of bytes weighted by position; for the name "ab" it is
                        // 97*1 + 98*2 = 293. loadTwitterAccount2 repeats this loop exactly, so the
                        // two must stay in step.
                        key += (UInt32)(nameByte[i] * (i + 1));
                    }
                    MapicLib.StringEncode se = new MapicLib.StringEncode(key);
                    //パスワード暗号化
                    byte[] pw = se.Encode(passwordBox.Text);
                    //ユーザ名、秘密鍵保存形式を作成
                    byte[] usrnamebyte = Encoding.UTF8.GetBytes(name);
                    //ファイルに記録
                    fs.WriteByte((byte)(usrnamebyte.Length));
                    fs.Write(usrnamebyte, 0, usrnamebyte.Length);
                    fs.Write(pw, 0, pw.Length);
                    fs.Close();
                    return true;
                }
            }
            catch
            {
                // A failure returns false, and TwitDialog_FormClosed ignores the result.
                return false;
            }
        }
        /// <summary>
        /// Twitterアカウントの情報を読み込む
        /// </summary>
        /// <param name="username">Twitterユーザ名</param>
        /// <param name="password">Twitterパスワード</param>
        /// <returns>成功時： true, 失敗時： false </returns>
        private bool loadTwitterAccount(out string username, out string password)
        {
            // Reads the layout saveTwitterAccount writes; the key is parsed as decimal digits from
            // the first 10 bytes.
            string datfile = Application.StartupPath + "\\twitdata.dat";
            if (File.Exists(datfile))
            {
                using (FileStream fs = new FileStream(datfile, FileMode.Open, FileAccess.Read))
                {
                    try
                    {
                        byte[] keystrbyte = new byte[10];
                        fs.Read(keystrbyte, 0, keystrbyte.Length);
                        // ReadByte returns -1 on an empty file; allocating an array of length -1
                        // then throws, and the catch turns that into false with empty strings.
                        int usernamelen = fs.ReadByte();
                        byte[] usernamebyte = new byte[usernamelen];
                        fs.Read(usernamebyte, 0, usernamebyte.Length);
                        // The password length is whatever follows the header; a 30-byte file with
                        // a 4-byte name leaves 30 - (1 + 10 + 4) = 15 bytes.
                        int passwordlen = (int)fs.Length - (1 + 10 + usernamelen);
                        byte[] pw = new byte[passwordlen];
                        fs.Read(pw, 0, pw.Length);
                        fs.Close();
                        string keystr = Encoding.UTF8.GetString(keystrbyte);
                        // Parse throws on text that is not digits, which the catch reports as
                        // false.
                        uint key = UInt32.Parse(keystr);
                        username = Encoding.UTF8.GetString(usernamebyte);
                        MapicLib.StringEncode se = new MapicLib.StringEncode(key);
                        password = se.Decode(pw);
                        return true;
                    }
                    catch
                    {
                        username = "";
                        password = "";
                        return false;
                    }
                }
            }
            else
            {
                // Out parameters must be assigned on every path, so a missing file also gives
                // empty strings.
                username = "";
                password = "";
                return false;
            }
        }
        /// <summary>
        /// Twitterアカウントの情報を読み込む
        /// </summary>
        /// <param name="username">Twitterユーザ名</param>
        /// <param name="password">Twitterパスワード</param>
        /// <returns>成功時： true, 失敗時： false </returns>
        private bool loadTwitterAccount2(out string username, out string password)
        {
            // Reads the layout saveTwitterAccount2 writes: a length byte, the name, then password
            // bytes up to the end of the file.
            string datfile = Application.StartupPath + "\\twitdata.dat";
            if (File.Exists(datfile))
            {
                using (FileStream fs = new FileStream(datfile, FileMode.Open, FileAccess.Read))
                {
                    try
                    {
                        int usernamelen = fs.ReadByte();
                        byte[] usernamebyte = new byte[usernamelen];
                        fs.Read(usernamebyte, 0, usernamebyte.Length);
                        // A 20-byte file whose first byte is 5 holds a 5-byte name and 20 - (1 +
                        // 5) = 14 password bytes.
                        int passwordlen = (int)fs.Length - (1 + usernamelen);
                        byte[] pw = new byte[passwordlen];
                        fs.Read(pw, 0, pw.Length);
                        fs.Close();
                        username = Encoding.UTF8.GetString(usernamebyte);
                        // The name is encoded back to bytes to rebuild the key; these match the
                        // saved bytes when saveTwitterAccount2 wrote them from a string.
                        byte[] nameByte = Encoding.UTF8.GetBytes(username);
                        //暗号化を行う
                        UInt32 key = 0;
                        for (int i = 0; i < nameByte.Length; i++)
                        {
                            // Same weighted sum as in saveTwitterAccount2; a change in one place
                            // without the other makes saved passwords decode differently.
                            key += (UInt32)(nameByte[i] * (i + 1));
                        }
                        MapicLib.StringEncode se = new MapicLib.StringEncode(key);
                        password = se.Decode(pw);
                        return true;
                    }
                    catch
                    {
                        // A corrupt or empty file gives false, and TwitDialog_Load then leaves
                        // both boxes unchanged.
                        username = "";
                        password = "";
                        return false;
                    }
                }
            }
            else
            {
                username = "";
                password = "";
                return false;
            }
        }
        /// <summary>
        /// フォーム終了時にアカウント保存を行う
        /// </summary>
        private void TwitDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            //アカウント情報を保存する場合には、Twitter投稿時に保存しておく
            if (this.checkSaveAccount.Checked)
            {
                // Runs on every close, including Cancel and after a successful post. The return
                // value is ignored, and unticking the box leaves an existing file as it is.
                saveTwitterAccount2(this.accountBox.Text);
            }
        }
        /// <summary>
        /// フォーム初期化時の処理
        /// </summary>
        private void TwitDialog_Load(object sender, EventArgs e)
        {
            string name, pw;
            // Both boxes are filled only when the whole file decodes; on false they keep their
            // designer values.
            if(loadTwitterAccount2(out name,out pw))
            {
                this.accountBox.Text = name;
                this.passwordBox.Text = pw;
            }
        }
        /// <summary>
        /// 画像をアップせずにつぶやくだけの時の処理
        /// </summary>
        private void notUpImage_CheckedChanged(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// フォト蔵を採用した時の処理
        /// </summary>
        private void postPhotozou_CheckedChanged(object sender, EventArgs e)
        {
            // editSetting can be used only while postPhotozou is checked, because only the
            // PhotozoDialog path reads it.
            editSetting.Enabled = this.postPhotozou.Checked;
        }

        #endregion

        #region OAuth認証による書き込み対応

        /// <summary>
        /// Reads the consumer pair from the twitkey resource, laid out as a length byte followed by
        /// the key bytes, then a length byte followed by the secret bytes.
        /// </summary>
        private bool GetConsumerString(out string consumerKey,out string  consumerSecret)
        {
            try{
                using(System.IO.MemoryStream stream=
                    new System.IO.MemoryStream(global::Mapic.Properties.Resources.twitkey))
                {                   
                    // Each length is one byte, so each encoded field holds at most 255 bytes.
                    int consumerKeyLength=stream.ReadByte();
                    byte[] consumerKeyByte=new byte[consumerKeyLength];
                    stream.Read(consumerKeyByte,0,(int)consumerKeyByte.Length);

                    int consumerSecretLength=stream.ReadByte();
                    byte[] consumerSecretByte=new byte[consumerSecretLength];
                    stream.Read(consumerSecretByte,0,(int)consumerSecretByte.Length);
                    
                    stream.Close();

                    // Both fields are decoded with the same fixed StringEncode key, and the
                    // results are passed to every OAuth call.
                    MapicLib.StringEncode se=new MapicLib.StringEncode(48325);
                    consumerKey=se.Decode(consumerKeyByte);
                    consumerSecret=se.Decode(consumerSecretByte);
                }                
                return true;
            }catch
            {                
                // Any read or decode failure gives empty strings and false, and callers stop
                // before contacting Twitter.
                consumerKey="";
                consumerSecret="";
                return false;
            }

        }

        /// <summary>
        /// OAuthでつぶやき内容を投稿する
        /// </summary>
        /// <param name="username">ユーザ名</param>
        /// <param name="password">パスワード</param>
        /// <param name="message">つぶやき内容</param>
        private void TwitWithOAuth(string username,string password,string message)
        {
            // A single TwitterUtils instance is shared by the token lookup and the status update.
            TwitOAuth.TwitterUtils tu=new TwitOAuth.TwitterUtils(username,password);
            string accessToken,accessSecret;  
            string constr,constrs;
            if(!this.GetConsumerString(out constr,out constrs))
            {
                MessageBox.Show("リソースからコンシューマトークンを取得できません",
                    "エラー",MessageBoxButtons.OK,MessageBoxIcon.Hand);
                // Enabled is restored here before returning; sendTwitPic_Click also re-enables the
                // form at its end.
                this.Enabled = true;
                return;
            }
            // False means the PIN was cancelled, the token exchange gave empty values or the token
            // file failed; nothing is posted.
            if(GetAccessToken(tu,constr,constrs,out accessToken,out accessSecret))
            {
                // An empty message is skipped silently and the form stays open; the Photozou
                // caller always passes text because it prefixes the URL.
                if(!message.Equals(""))
                {
                    // Exceptions from the update are not caught here; they reach the catch in
                    // sendTwitPic_Click and the success prompt is skipped.
                    tu.UpdateStatusOAuth(message,constr,
                        constrs,accessToken,accessSecret);
                    DialogResult res=MessageBox.Show("つぶやきを投稿しました。ブラウザでURLを開きますか？",
                        "投稿終了",MessageBoxButtons.YesNo,MessageBoxIcon.Question);
                    if(res==DialogResult.Yes)
                    {
                        try
                        {
                            // The profile URL is built from the typed account name, not from
                            // anything the post returns.
                            string url="http://twitter.com/"+username+"/";
                            System.Diagnostics.Process.Start(url);
                        }
                        catch
                        {
                            MessageBox.Show("ブラウザを開けません。",
                                "起動失敗",MessageBoxButtons.OK,MessageBoxIcon.Hand);
                        }
                    }
                    this.Enabled = true;
                    this.Close();
                }
            }
        }
        /// <summary>
        /// OAuthでつぶやき内容と画像を投稿する
        /// </summary>
        /// <param name="username">ユーザ名</param>
        /// <param name="password">パスワード</param>
        /// <param name="message">つぶやき内容</param>
        private void TwitImageWithOAuth(string username, string password, string message)
        {
            TwitOAuth.TwitterUtils tu = new TwitOAuth.TwitterUtils(username, password);
            string accessToken, accessSecret;
            string constr, constrs;
            if (!this.GetConsumerString(out constr, out constrs))
            {
                MessageBox.Show("リソースからコンシューマトークンを取得できません",
                    "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                this.Enabled = true;
                return;
            }
            if (GetAccessToken(tu, constr, constrs, out accessToken, out accessSecret))
            {
                if (!message.Equals(""))
                {
                    // The temp path is the system temp folder plus Title plus .png, the same
                    // naming the Photozou branch uses.
                    string tmpFile = Path.GetTempPath() + Title + ".png";
                    byte[] img;
                    try
                    {
                        // The bitmap is saved to disk and read back, so the bytes sent are exactly
                        // the PNG file's content.
                        Bmp.Save(tmpFile, ImageFormat.Png);
                        img = File.ReadAllBytes(tmpFile);                        
                        // Path.GetFileName supplies the name sent with the image; a Title of "map"
                        // gives map.png.
                        tu.UpdateStatusWithImageOAuth(message,
                            img, Path.GetFileName(tmpFile),
                            "image/png",constr, constrs, accessToken, accessSecret);
                    }
                    finally
                    {
                        try
                        {
                            // The finally block removes the temp file whether the post returned or
                            // threw, and errors from the delete are swallowed so they cannot
                            // replace the original exception.
                            File.Delete(tmpFile);
                        }
                        catch
                        {
                        }

                    }
                    // This prompt is reached only when the post returned normally, because an
                    // exception leaves the method after the finally block.
                    DialogResult res = MessageBox.Show("つぶやきを投稿しました。ブラウザでURLを開きますか？",
                        "投稿終了", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                    if (res == DialogResult.Yes)
                    {
                        try
                        {
                            string url = "http://twitter.com/" + username + "/";
                            System.Diagnostics.Process.Start(url);
                        }
                        catch
                        {
                            MessageBox.Show("ブラウザを開けません。",
                                "起動失敗", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        }
                    }
                    this.Enabled = true;
                    this.Close();
                }
                else
                {
                    // An empty message stops before anything is saved or sent, and the form stays
                    // open.
                    MessageBox.Show("書き込むメッセージを設定してください。",
                        "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        }
        /// <summary>
        /// OAuth認証を行ってアクセストークンを取得する
        /// </summary>
        /// <param name="tu">Twitter通信用オブジェクト</param>
        /// <param name="consumerKey">コンシューマキー</param>
        /// <param name="consumerSecret">コンシューマパスワード</param>
        /// <param name="accessToken">アクセストークン</param>
        /// <param name="accessSecret">アクセスシークレット</param>
        private bool GetAccessToken(TwitOAuth.TwitterUtils tu,
            string consumerKey, string consumerSecret,
            out string accessToken,out string accessSecret)
        {
            // ret stays false on every early return, and the out values start empty, so callers
            // see empty strings whenever the method fails before they are assigned.
            bool ret=false;
            accessToken="";
            accessSecret="";
            // A null tu gives false without any message.
            if(tu!=null)
            {
                try
                {
                    //アクセストークンファイルが存在していないとき
                    if(!File.Exists(ACCESSTOKEN_FILE))
                    {
                        MessageBox.Show("このアプリからのtwitterへの認証が必要です。\r\n"+
                            "ブラウザでの認証後、画面に表示されたPINコードを入力してください。",
                            "認証確認",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
                        //PIN入力
                        string txt=tu.GetOAuthToken(consumerKey,consumerSecret);
                        // The string from GetOAuthToken goes to Process.Start, which opens it
                        // through the shell; the user then types the PIN shown there into
                        // OAuthPINDialog.
                        Process.Start(txt);
                        OAuthPINDialog pinDialog=new OAuthPINDialog();
                        // The dialog is modal with this form as owner; its PIN is read after it
                        // closes, and the dialog is disposed right away.
                        pinDialog.ShowDialog(this);
                        string pin=pinDialog.PIN;
                        pinDialog.Dispose();
                        // An empty PIN counts as cancel and returns false with no message and no
                        // file written.
                        if(pin.Equals(""))
                        {
                            return ret;
                        }                        
                        // The token and secret come back through ref; if either is empty the
                        // method fails, nothing is saved, and the PIN flow repeats on the next
                        // post.
                        tu.GetOAuthAccessTokenWithPIN(pin,consumerKey,consumerSecret,
                            ref accessToken, ref accessSecret);
                        //エラー生起時には、処理を終了する
                        if (accessToken.Equals("") || accessSecret.Equals(""))
                        {
                            return ret;
                        }
                        //アクセストークンとアクセスシークレットの保存
                        FileStream fs = new FileStream(ACCESSTOKEN_FILE, FileMode.Create);
                        StreamWriter sw = new StreamWriter(fs, Encoding.GetEncoding(932));
                        sw.WriteLine(accessToken);
                        sw.WriteLine(accessSecret);
                        sw.Close();
                        fs.Close();
                        sw.Dispose();
                        fs.Dispose();
                        ret = true;
                    }
                    else//認証済みの時
                    {
                        //アクセストークンの取得
                        FileStream fs = new FileStream(ACCESSTOKEN_FILE, FileMode.Open, FileAccess.Read);
                        StreamReader sr = new StreamReader(fs, Encoding.GetEncoding(932));
                        accessToken =sr.ReadLine();
                        accessSecret =sr.ReadLine();
                        sr.Close();
                        fs.Close();
                        sr.Dispose();
                        fs.Dispose();                        
                        ret = true;
                    }
                }
                catch(Exception ex)
                {
                    // Any exception in either branch, from launching the browser to file I/O, is
                    // shown here and becomes false.
                    MessageBox.Show("Twitterアクセストークンが取得できません："+ex.Message,
                        "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    ret = false;
                }
            }
            return ret;
        }
        /// <summary>
        /// お手軽画像投稿サイトyfrogに画像を投稿する
        /// </summary>
        /// <param name="username">ユーザ名</param>
        /// <param name="message">コメント</param>
        /// <param name="imageFile">添付させる画像のファイル名</param>
        private void PostImageToYfrog(string username,string message,string imageFile)
        {
            string accessToken="",accessSecret="";
            // Runs the same authorization steps as GetAccessToken, written out inline, with a
            // TwitterUtils built without credentials.
            TwitOAuth.TwitterUtils tu=new TwitOAuth.TwitterUtils();

            string constr,constrs;
            if(!this.GetConsumerString(out constr,out constrs))
            {
                MessageBox.Show("リソースからコンシューマトークンを取得できません",
                    "エラー",MessageBoxButtons.OK,MessageBoxIcon.Hand);
                this.Enabled = true;
                return;
            }
            //アクセストークンファイルが存在していないとき
            if(!File.Exists(ACCESSTOKEN_FILE))
            {
                MessageBox.Show("このアプリからのtwitterへの認証が必要です。\r\n"+
                    "ブラウザでの認証後、画面に表示されたPINコードを入力してください。",
                    "認証確認",MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
                //PIN入力
                string txt=tu.GetOAuthToken(constr,constrs);
                Process.Start(txt);
                OAuthPINDialog pinDialog=new OAuthPINDialog();
                pinDialog.ShowDialog(this);
                string pin=pinDialog.PIN;
                pinDialog.Dispose();
                if(pin.Equals(""))
                {
                    // An empty PIN returns with no message, and this method leaves Enabled as it
                    // is.
                    return;
                }
                tu.GetOAuthAccessTokenWithPIN(pin,constr,constrs,
                    ref accessToken, ref accessSecret);
                //エラー生起時には、処理を終了する
                if (accessToken.Equals("") || accessSecret.Equals(""))
                {
                    return;
                }
                //アクセストークンとアクセスシークレットの保存
                FileStream fs = new FileStream(ACCESSTOKEN_FILE, FileMode.Create);
                StreamWriter sw = new StreamWriter(fs, Encoding.GetEncoding(932));
                sw.WriteLine(accessToken);
                sw.WriteLine(accessSecret);
                sw.Close();
                fs.Close();
                sw.Dispose();
                fs.Dispose();                
            }
            else//認証済みの時
            {
                //アクセストークンの取得
                FileStream fs = new FileStream(ACCESSTOKEN_FILE, FileMode.Open, FileAccess.Read);
                StreamReader sr = new StreamReader(fs, Encoding.GetEncoding(932));
                accessToken =sr.ReadLine();
                accessSecret =sr.ReadLine();
                sr.Close();
                fs.Close();
                sr.Dispose();
                fs.Dispose();                
            }
            // Nothing is uploaded for an empty message, and the form then stays open.
            if(!message.Equals(""))
            {
                if(File.Exists(imageFile))
                {
                    byte[] imgData=null;
                    try
                    {
                        using(FileStream outputFile=new FileStream(imageFile,FileMode.Open, FileAccess.Read))
                        {
                            // The buffer is sized from the file length and filled with a single
                            // Read call.
                            imgData=new byte[outputFile.Length];
                            outputFile.Read(imgData, 0, imgData.Length);
                            outputFile.Close();
                        }
                        if(imgData!=null)
                        {
                            // Uses the same encoded endpoint resource and key as the yfrog branch
                            // of sendTwitPic_Click.
                            MapicLib.StringEncode se=new MapicLib.StringEncode(8823);
                            string url=se.Decode(Mapic.Properties.Resources.yfrog);
                            // The response is expected to be XML; LoadXml throws on anything else,
                            // and the catch below reports it with the image-data message.
                            string resp=tu.PostPictureAndMessageToYFrog(imgData,Title,message,
                                constr,constrs,accessToken, accessSecret,
                                url,"image/png");
                            System.Xml.XmlDocument xmldoc = new System.Xml.XmlDocument();
                            xmldoc.LoadXml(resp);
                            // SelectSingleNode returns null when rsp/mediaurl is absent, and
                            // reading Value then throws into the same catch.
                            string posturl=xmldoc.SelectSingleNode("rsp/mediaurl").Value;
                            DialogResult res=MessageBox.Show("yfrogに画像を投稿しました。ブラウザでURLを開きますか？",
                                        "投稿終了",MessageBoxButtons.YesNo,MessageBoxIcon.Question);
                            if(res==DialogResult.Yes)
                            {
                                try
                                {
                                    // The browser is sent to a fixed user home page on the
                                    // service.
                                    System.Diagnostics.Process.Start("http://yfrog.com/user/home");
                                }
                                catch
                                {
                                    MessageBox.Show("ブラウザを開けません。",
                                        "起動失敗",MessageBoxButtons.OK,MessageBoxIcon.Hand);
                                }
                            }
                        }
                        else
                        {
                            MessageBox.Show("画像データの取得に失敗しました。",
                                "アップロード失敗",MessageBoxButtons.OK,MessageBoxIcon.Hand);
                        }
                    }
                    catch (Exception e2)
                    {
                        MessageBox.Show("画像データの取得に失敗しました:" + e2.Message, 
                            "アップロード失敗", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                    
                }
                else
                {
                    MessageBox.Show("アップロードする画像が存在しません。",
                        "アップロード失敗",MessageBoxButtons.OK,MessageBoxIcon.Hand);
                }
                // The form closes after any outcome inside this branch, whether success or a shown
                // error, but not when the message was empty.
                this.Close();
            }
        }
        #endregion

        
    }
}
