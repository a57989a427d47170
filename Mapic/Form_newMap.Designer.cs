namespace Mapic {
	partial class Form_newMap {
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

		/// <summary>
		/// デザイナ サポートに必要なメソッドです。
		/// </summary>
		private void InitializeComponent() {
			this.nmrX = new System.Windows.Forms.NumericUpDown();
			this.nmrY = new System.Windows.Forms.NumericUpDown();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.btnEnter = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.nmrX)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nmrY)).BeginInit();
			this.SuspendLayout();
			// 
			// nmrX
			// 
			this.nmrX.Location = new System.Drawing.Point(30, 12);
			this.nmrX.Maximum = new decimal(new int[] { 40, 0, 0, 0 });
			this.nmrX.Minimum = new decimal(new int[] { 2, 0, 0, 0 });
			this.nmrX.Name = "nmrX";
			this.nmrX.Size = new System.Drawing.Size(46, 19);
			this.nmrX.TabIndex = 0;
			this.nmrX.Value = new decimal(new int[] { 20, 0, 0, 0 });
			// 
			// nmrY
			// 
			this.nmrY.Location = new System.Drawing.Point(30, 37);
			this.nmrY.Maximum = new decimal(new int[] { 40, 0, 0, 0 });
			this.nmrY.Minimum = new decimal(new int[] { 2, 0, 0, 0 });
			this.nmrY.Name = "nmrY";
			this.nmrY.Size = new System.Drawing.Size(46, 19);
			this.nmrY.TabIndex = 1;
			this.nmrY.Value = new decimal(new int[] { 20, 0, 0, 0 });
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 14);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(12, 12);
			this.label1.TabIndex = 2;
			this.label1.Text = "X";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(12, 39);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(12, 12);
			this.label2.TabIndex = 3;
			this.label2.Text = "Y";
			// 
			// btnEnter
			// 
			this.btnEnter.Location = new System.Drawing.Point(82, 12);
			this.btnEnter.Name = "btnEnter";
			this.btnEnter.Size = new System.Drawing.Size(56, 44);
			this.btnEnter.TabIndex = 4;
			this.btnEnter.Text = "決定";
			this.btnEnter.UseVisualStyleBackColor = true;
			this.btnEnter.Click += new System.EventHandler(this.btnEnter_Click);
			// 
			// Form_newMap
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(150, 68);
			this.Controls.Add(this.btnEnter);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.nmrY);
			this.Controls.Add(this.nmrX);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "Form_newMap";
			this.Text = "マップサイズ指定";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form_newMap_FormClosed);
			((System.ComponentModel.ISupportInitialize)(this.nmrX)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nmrY)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.NumericUpDown nmrX;
		private System.Windows.Forms.NumericUpDown nmrY;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button btnEnter;
	}
}
