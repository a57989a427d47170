namespace Mapic
{
    partial class TwitDialog
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.sendTwitPic = new System.Windows.Forms.Button();
            this.cancelbtn = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.accountBox = new System.Windows.Forms.TextBox();
            this.passwordBox = new System.Windows.Forms.TextBox();
            this.msgBox = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.checkSaveAccount = new System.Windows.Forms.CheckBox();
            this.tagCheck = new System.Windows.Forms.CheckBox();
            this.editSetting = new System.Windows.Forms.CheckBox();
            this.postGroup = new System.Windows.Forms.GroupBox();
            this.postYfrog = new System.Windows.Forms.RadioButton();
            this.postTwitter = new System.Windows.Forms.RadioButton();
            this.postPhotozou = new System.Windows.Forms.RadioButton();
            this.postTwitpic = new System.Windows.Forms.RadioButton();
            this.postGroup.SuspendLayout();
            this.SuspendLayout();
            // 
            // sendTwitPic
            // 
            this.sendTwitPic.Location = new System.Drawing.Point(196, 12);
            this.sendTwitPic.Name = "sendTwitPic";
            this.sendTwitPic.Size = new System.Drawing.Size(79, 45);
            this.sendTwitPic.TabIndex = 0;
            this.sendTwitPic.Text = "投稿";
            this.sendTwitPic.UseVisualStyleBackColor = true;
            this.sendTwitPic.Click += new System.EventHandler(this.sendTwitPic_Click);
            // 
            // cancelbtn
            // 
            this.cancelbtn.Location = new System.Drawing.Point(196, 70);
            this.cancelbtn.Name = "cancelbtn";
            this.cancelbtn.Size = new System.Drawing.Size(79, 27);
            this.cancelbtn.TabIndex = 1;
            this.cancelbtn.Text = "キャンセル";
            this.cancelbtn.UseVisualStyleBackColor = true;
            this.cancelbtn.Click += new System.EventHandler(this.cancelbtn_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(61, 12);
            this.label1.TabIndex = 2;
            this.label1.Text = "アカウント名";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 40);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(52, 12);
            this.label2.TabIndex = 3;
            this.label2.Text = "パスワード";
            // 
            // accountBox
            // 
            this.accountBox.Location = new System.Drawing.Point(79, 12);
            this.accountBox.Name = "accountBox";
            this.accountBox.Size = new System.Drawing.Size(111, 19);
            this.accountBox.TabIndex = 4;
            // 
            // passwordBox
            // 
            this.passwordBox.Location = new System.Drawing.Point(79, 37);
            this.passwordBox.Name = "passwordBox";
            this.passwordBox.PasswordChar = '*';
            this.passwordBox.Size = new System.Drawing.Size(111, 19);
            this.passwordBox.TabIndex = 5;
            // 
            // msgBox
            // 
            this.msgBox.Location = new System.Drawing.Point(14, 103);
            this.msgBox.Name = "msgBox";
            this.msgBox.Size = new System.Drawing.Size(261, 19);
            this.msgBox.TabIndex = 6;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 88);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(118, 12);
            this.label3.TabIndex = 7;
            this.label3.Text = "メッセージ(90文字以内)";
            // 
            // checkSaveAccount
            // 
            this.checkSaveAccount.AutoSize = true;
            this.checkSaveAccount.Location = new System.Drawing.Point(14, 62);
            this.checkSaveAccount.Name = "checkSaveAccount";
            this.checkSaveAccount.Size = new System.Drawing.Size(175, 16);
            this.checkSaveAccount.TabIndex = 8;
            this.checkSaveAccount.Text = "アカウントとパスワードを保存する";
            this.checkSaveAccount.UseVisualStyleBackColor = true;
            // 
            // tagCheck
            // 
            this.tagCheck.AutoSize = true;
            this.tagCheck.Location = new System.Drawing.Point(14, 220);
            this.tagCheck.Name = "tagCheck";
            this.tagCheck.Size = new System.Drawing.Size(186, 16);
            this.tagCheck.TabIndex = 9;
            this.tagCheck.Text = "「#mapic」タグを自動的に付加する";
            this.tagCheck.UseVisualStyleBackColor = true;
            this.tagCheck.Visible = false;
            // 
            // editSetting
            // 
            this.editSetting.AutoSize = true;
            this.editSetting.Enabled = false;
            this.editSetting.Location = new System.Drawing.Point(14, 198);
            this.editSetting.Name = "editSetting";
            this.editSetting.Size = new System.Drawing.Size(100, 16);
            this.editSetting.TabIndex = 10;
            this.editSetting.Text = "設定を変更する";
            this.editSetting.UseVisualStyleBackColor = true;
            this.editSetting.Visible = false;
            this.editSetting.CheckedChanged += new System.EventHandler(this.notUpImage_CheckedChanged);
            // 
            // postGroup
            // 
            this.postGroup.Controls.Add(this.postYfrog);
            this.postGroup.Controls.Add(this.postTwitter);
            this.postGroup.Controls.Add(this.postPhotozou);
            this.postGroup.Controls.Add(this.postTwitpic);
            this.postGroup.Location = new System.Drawing.Point(14, 128);
            this.postGroup.Name = "postGroup";
            this.postGroup.Size = new System.Drawing.Size(261, 64);
            this.postGroup.TabIndex = 11;
            this.postGroup.TabStop = false;
            this.postGroup.Text = "投稿先";
            this.postGroup.Visible = false;
            // 
            // postYfrog
            // 
            this.postYfrog.AutoSize = true;
            this.postYfrog.Location = new System.Drawing.Point(137, 18);
            this.postYfrog.Name = "postYfrog";
            this.postYfrog.Size = new System.Drawing.Size(49, 16);
            this.postYfrog.TabIndex = 3;
            this.postYfrog.Text = "yfrog";
            this.postYfrog.UseVisualStyleBackColor = true;
            // 
            // postTwitter
            // 
            this.postTwitter.AutoSize = true;
            this.postTwitter.Checked = true;
            this.postTwitter.Location = new System.Drawing.Point(7, 40);
            this.postTwitter.Name = "postTwitter";
            this.postTwitter.Size = new System.Drawing.Size(171, 16);
            this.postTwitter.TabIndex = 2;
            this.postTwitter.TabStop = true;
            this.postTwitter.Text = "Twitter(つぶやきのみ書き込む）";
            this.postTwitter.UseVisualStyleBackColor = true;
            // 
            // postPhotozou
            // 
            this.postPhotozou.AutoSize = true;
            this.postPhotozou.Location = new System.Drawing.Point(72, 18);
            this.postPhotozou.Name = "postPhotozou";
            this.postPhotozou.Size = new System.Drawing.Size(59, 16);
            this.postPhotozou.TabIndex = 1;
            this.postPhotozou.Text = "フォト蔵";
            this.postPhotozou.UseVisualStyleBackColor = true;
            this.postPhotozou.CheckedChanged += new System.EventHandler(this.postPhotozou_CheckedChanged);
            // 
            // postTwitpic
            // 
            this.postTwitpic.AutoSize = true;
            this.postTwitpic.Location = new System.Drawing.Point(6, 18);
            this.postTwitpic.Name = "postTwitpic";
            this.postTwitpic.Size = new System.Drawing.Size(60, 16);
            this.postTwitpic.TabIndex = 0;
            this.postTwitpic.Text = "Twitpic";
            this.postTwitpic.UseVisualStyleBackColor = true;
            // 
            // TwitDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(290, 131);
            this.Controls.Add(this.postGroup);
            this.Controls.Add(this.editSetting);
            this.Controls.Add(this.tagCheck);
            this.Controls.Add(this.checkSaveAccount);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.msgBox);
            this.Controls.Add(this.passwordBox);
            this.Controls.Add(this.accountBox);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cancelbtn);
            this.Controls.Add(this.sendTwitPic);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TwitDialog";
            this.Text = "マップ画像Twitter投稿";
            this.Load += new System.EventHandler(this.TwitDialog_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.TwitDialog_FormClosed);
            this.postGroup.ResumeLayout(false);
            this.postGroup.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button sendTwitPic;
        private System.Windows.Forms.Button cancelbtn;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox accountBox;
        private System.Windows.Forms.TextBox passwordBox;
        private System.Windows.Forms.TextBox msgBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox checkSaveAccount;
        private System.Windows.Forms.CheckBox tagCheck;
        private System.Windows.Forms.CheckBox editSetting;
        private System.Windows.Forms.GroupBox postGroup;
        private System.Windows.Forms.RadioButton postTwitter;
        private System.Windows.Forms.RadioButton postPhotozou;
        private System.Windows.Forms.RadioButton postTwitpic;
        private System.Windows.Forms.RadioButton postYfrog;
    }
}
