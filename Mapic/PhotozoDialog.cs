/*
 * Posts one image file to the photo-sharing service through MapicLib.PhotoZo. The caller fills the
 * public fields before showing the dialog, and the user types the account name, password and album
 * ID. The post button builds a parameter dictionary from Title and Comment, adding TagMessage only
 * when it is set, and uploads FileName with it. An empty returned URL or any exception counts as
 * failure: an error box appears and the dialog stays open. On success the URL is stored in Url and
 * the dialog closes with DialogResult OK.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Mapic
{
    /// <summary>
    /// フォト蔵に画像を投稿するダイアログ
    /// </summary>
    public partial class PhotozoDialog : Form
    {
        /// <summary>コメント</summary>
        public string Comment = "";
        /// <summary>写真のタイトル</summary>
        public string Title = "";
        /// <summary>投稿する画像ファイル</summary>
        public string FileName = "";
        /// <summary>タグ（空なら付けない）</summary>
        public string TagMessage = "";
        /// <summary>投稿した写真のURL</summary>
        public string Url = "";
        /// <summary>アルバムの設定を変更するかどうか</summary>
        public bool EditSetting = false;

        public PhotozoDialog()
        {
            InitializeComponent();
        }

        private void PhotozoDialog_Load(object sender, EventArgs e)
        {
            // EditSetting is read only here on Load, so it must be set before the dialog is shown;
            // a disabled album box still has its text sent with the post.
            albumBox.Enabled = EditSetting;
        }

        private void postButton_Click(object sender, EventArgs e)
        {
            try
            {
                Dictionary<string, string> param = new Dictionary<string, string>();
                param["photo_title"] = Title;
                param["comment"] = Comment;
                if (!string.IsNullOrEmpty(TagMessage))
                {
                    param["tag"] = TagMessage;
                }
                MapicLib.PhotoZo pz = new MapicLib.PhotoZo(userBox.Text, passwordBox.Text);
                string url = pz.PostImage(FileName, albumBox.Text, param);
                if (url.Equals(""))
                {
                    MessageBox.Show("フォト蔵への投稿に失敗しました",
                        "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                Url = url;
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show("フォト蔵への投稿に失敗しました：" + ex.Message,
                    "エラー", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
