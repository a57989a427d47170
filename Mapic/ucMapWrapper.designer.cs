namespace Mapic
{
    partial class ucMapWrapper
    {
        /// <summary> 
        /// 必要なデザイナ変数です。
        ///</summary>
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

        #region コンポーネント デザイナで生成されたコード

        /// <summary> 
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.map = new Mapic.ucMap();
            this.SuspendLayout();
            // 
            // map
            // 
            this.map.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.map.AreaDrawType = 0;
            this.map.BackColor = System.Drawing.Color.White;
            this.map.CellSize = 16;
            this.map.CoordinateFlag = false;
            this.map.Location = new System.Drawing.Point(56, 0);
            this.map.Name = "map";
            this.map.Size = new System.Drawing.Size(94, 95);
            this.map.TabIndex = 0;
            this.map.TrapDrawType = 0;
            // 
            // ucMapWrapper
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.map);
            this.Name = "ucMapWrapper";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
