namespace Mapic
{
    partial class OAuthPINDialog {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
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
            this.pinCode = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.inputPIN = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // pinCode
            // 
            this.pinCode.Location = new System.Drawing.Point(68, 6);
            this.pinCode.Name = "pinCode";
            this.pinCode.Size = new System.Drawing.Size(116, 19);
            this.pinCode.TabIndex = 0;
            this.pinCode.KeyDown += new System.Windows.Forms.KeyEventHandler(this.pinCode_KeyDown);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(50, 12);
            this.label1.TabIndex = 1;
            this.label1.Text = "PINコード";
            // 
            // inputPIN
            // 
            this.inputPIN.Location = new System.Drawing.Point(190, 6);
            this.inputPIN.Name = "inputPIN";
            this.inputPIN.Size = new System.Drawing.Size(53, 19);
            this.inputPIN.TabIndex = 2;
            this.inputPIN.Text = "入力";
            this.inputPIN.UseVisualStyleBackColor = true;
            this.inputPIN.Click += new System.EventHandler(this.inputPIN_Click);
            // 
            // OAuthPINDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(255, 34);
            this.Controls.Add(this.inputPIN);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pinCode);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "OAuthPINDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "PINコード入力";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OAuthPINDialog_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox pinCode;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button inputPIN;
    }
}
