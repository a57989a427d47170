/*
 * A modal dialog that edits a Setting object supplied by the caller. Form_Setting_Load copies each
 * value from SettingData into the controls. The user then edits them or applies a quick preset
 * from lstQuick, and btnOK_Click writes the controls back into SettingData. SettingData must be
 * assigned before the form is shown, because Load reads it without a null check. Only btnOK_Click
 * writes to SettingData, so closing with Cancel leaves the object as it was.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Mapic
{
	/// <summary>
	/// Form_Setting の概要の説明です。
	/// </summary>
	public class Form_Setting : System.Windows.Forms.Form
	{
		#region コンポーネント
		/// <summary>
		/// 必要なデザイナ変数です。
		/// </summary>
		private System.ComponentModel.Container components = null;

		#endregion

		/// <summary>
		/// 使用中のリソースをすべてクリーンアップします。
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Child components are released only when called from Dispose() rather than from a
			// finalizer, while base.Dispose runs in both cases.
			if( disposing ){
				if (components != null){
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows フォーム デザイナで生成されたコード
		/// <summary>
		/// デザイナ サポートに必要なメソッドです。このメソッドの内容を
		/// コード エディタで変更しないでください。
		/// </summary>
		private void InitializeComponent()
		{
			this.nmrMapX = new System.Windows.Forms.NumericUpDown();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.nmrMapY = new System.Windows.Forms.NumericUpDown();
			this.chkDrawAxis = new System.Windows.Forms.CheckBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.chkAxisRight = new System.Windows.Forms.CheckBox();
			this.chkAxisLeft = new System.Windows.Forms.CheckBox();
			this.chkAxisBottom = new System.Windows.Forms.CheckBox();
			this.chkAxisTop = new System.Windows.Forms.CheckBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.rdbOriginUp = new System.Windows.Forms.RadioButton();
			this.rdbOriginDown = new System.Windows.Forms.RadioButton();
			this.label3 = new System.Windows.Forms.Label();
			this.nmrUndoLimit = new System.Windows.Forms.NumericUpDown();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.lstQuick = new System.Windows.Forms.ListBox();
			this.txtQuickText = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.btnTrapFile = new System.Windows.Forms.Button();
			this.btnAreaFile = new System.Windows.Forms.Button();
			this.label7 = new System.Windows.Forms.Label();
			this.txtTrap = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.txtArea = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.txtHtmlBase = new System.Windows.Forms.TextBox();
			this.btnHtmlBase = new System.Windows.Forms.Button();
			this.chkMouseWheel = new System.Windows.Forms.CheckBox();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.rdbOpenDoorType = new System.Windows.Forms.RadioButton();
			this.rdbBlockDoorType = new System.Windows.Forms.RadioButton();
			((System.ComponentModel.ISupportInitialize)(this.nmrMapX)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.nmrMapY)).BeginInit();
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nmrUndoLimit)).BeginInit();
			this.groupBox3.SuspendLayout();
			this.groupBox4.SuspendLayout();
			this.SuspendLayout();
			// 
			// nmrMapX
			// 
			this.nmrMapX.Location = new System.Drawing.Point(118, 12);
			this.nmrMapX.Minimum = new System.Decimal(new int[] {
																	4,
																	0,
																	0,
																	0});
			this.nmrMapX.Name = "nmrMapX";
			this.nmrMapX.Size = new System.Drawing.Size(43, 19);
			this.nmrMapX.TabIndex = 3;
			this.nmrMapX.Value = new System.Decimal(new int[] {
																  20,
																  0,
																  0,
																  0});
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(12, 14);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(100, 12);
			this.label1.TabIndex = 2;
			this.label1.Text = "初期マップサイズ : X";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(100, 39);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(12, 12);
			this.label2.TabIndex = 4;
			this.label2.Text = "Y";
			// 
			// nmrMapY
			// 
			this.nmrMapY.Location = new System.Drawing.Point(118, 37);
			this.nmrMapY.Minimum = new System.Decimal(new int[] {
																	4,
																	0,
																	0,
																	0});
			this.nmrMapY.Name = "nmrMapY";
			this.nmrMapY.Size = new System.Drawing.Size(43, 19);
			this.nmrMapY.TabIndex = 5;
			this.nmrMapY.Value = new System.Decimal(new int[] {
																  20,
																  0,
																  0,
																  0});
			// 
			// chkDrawAxis
			// 
			this.chkDrawAxis.AutoSize = true;
			this.chkDrawAxis.Location = new System.Drawing.Point(14, 62);
			this.chkDrawAxis.Name = "chkDrawAxis";
			this.chkDrawAxis.Size = new System.Drawing.Size(122, 16);
			this.chkDrawAxis.TabIndex = 6;
			this.chkDrawAxis.Text = "座標の値を表示する";
			this.chkDrawAxis.UseVisualStyleBackColor = true;
			this.chkDrawAxis.CheckedChanged += new System.EventHandler(this.chkDrawAxis_CheckedChanged);
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.chkAxisRight);
			this.groupBox1.Controls.Add(this.chkAxisLeft);
			this.groupBox1.Controls.Add(this.chkAxisBottom);
			this.groupBox1.Controls.Add(this.chkAxisTop);
			this.groupBox1.Location = new System.Drawing.Point(14, 84);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(147, 101);
			this.groupBox1.TabIndex = 7;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "表示位置";
			// 
			// chkAxisRight
			// 
			this.chkAxisRight.AutoSize = true;
			this.chkAxisRight.Location = new System.Drawing.Point(105, 47);
			this.chkAxisRight.Name = "chkAxisRight";
			this.chkAxisRight.Size = new System.Drawing.Size(36, 16);
			this.chkAxisRight.TabIndex = 9;
			this.chkAxisRight.Text = "右";
			this.chkAxisRight.UseVisualStyleBackColor = true;
			// 
			// chkAxisLeft
			// 
			this.chkAxisLeft.AutoSize = true;
			this.chkAxisLeft.Location = new System.Drawing.Point(6, 47);
			this.chkAxisLeft.Name = "chkAxisLeft";
			this.chkAxisLeft.Size = new System.Drawing.Size(36, 16);
			this.chkAxisLeft.TabIndex = 8;
			this.chkAxisLeft.Text = "左";
			this.chkAxisLeft.UseVisualStyleBackColor = true;
			// 
			// chkAxisBottom
			// 
			this.chkAxisBottom.AutoSize = true;
			this.chkAxisBottom.Location = new System.Drawing.Point(57, 79);
			this.chkAxisBottom.Name = "chkAxisBottom";
			this.chkAxisBottom.Size = new System.Drawing.Size(36, 16);
			this.chkAxisBottom.TabIndex = 7;
			this.chkAxisBottom.Text = "下";
			this.chkAxisBottom.UseVisualStyleBackColor = true;
			// 
			// chkAxisTop
			// 
			this.chkAxisTop.AutoSize = true;
			this.chkAxisTop.Location = new System.Drawing.Point(57, 18);
			this.chkAxisTop.Name = "chkAxisTop";
			this.chkAxisTop.Size = new System.Drawing.Size(36, 16);
			this.chkAxisTop.TabIndex = 6;
			this.chkAxisTop.Text = "上";
			this.chkAxisTop.UseVisualStyleBackColor = true;
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.rdbOriginUp);
			this.groupBox2.Controls.Add(this.rdbOriginDown);
			this.groupBox2.Location = new System.Drawing.Point(14, 191);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(147, 43);
			this.groupBox2.TabIndex = 8;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "原点(0, 0)の基準";
			// 
			// rdbOriginUp
			// 
			this.rdbOriginUp.AutoSize = true;
			this.rdbOriginUp.Location = new System.Drawing.Point(59, 18);
			this.rdbOriginUp.Name = "rdbOriginUp";
			this.rdbOriginUp.Size = new System.Drawing.Size(47, 16);
			this.rdbOriginUp.TabIndex = 8;
			this.rdbOriginUp.TabStop = true;
			this.rdbOriginUp.Text = "左上";
			this.rdbOriginUp.UseVisualStyleBackColor = true;
			this.rdbOriginUp.CheckedChanged += new System.EventHandler(this.rdbOriginUp_CheckedChanged);
			// 
			// rdbOriginDown
			// 
			this.rdbOriginDown.AutoSize = true;
			this.rdbOriginDown.Location = new System.Drawing.Point(6, 18);
			this.rdbOriginDown.Name = "rdbOriginDown";
			this.rdbOriginDown.Size = new System.Drawing.Size(47, 16);
			this.rdbOriginDown.TabIndex = 7;
			this.rdbOriginDown.TabStop = true;
			this.rdbOriginDown.Text = "左下";
			this.rdbOriginDown.UseVisualStyleBackColor = true;
			this.rdbOriginDown.CheckedChanged += new System.EventHandler(this.rdbOriginDown_CheckedChanged);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(12, 242);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(95, 12);
			this.label3.TabIndex = 9;
			this.label3.Text = "最大UNDO回数 : ";
			// 
			// nmrUndoLimit
			// 
			this.nmrUndoLimit.Location = new System.Drawing.Point(113, 240);
			this.nmrUndoLimit.Minimum = new System.Decimal(new int[] {
																		 1,
																		 0,
																		 0,
																		 0});
			this.nmrUndoLimit.Name = "nmrUndoLimit";
			this.nmrUndoLimit.Size = new System.Drawing.Size(47, 19);
			this.nmrUndoLimit.TabIndex = 10;
			this.nmrUndoLimit.Value = new System.Decimal(new int[] {
																	   10,
																	   0,
																	   0,
																	   0});
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(167, 485);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(90, 23);
			this.btnCancel.TabIndex = 19;
			this.btnCancel.Text = "キャンセル";
			this.btnCancel.UseVisualStyleBackColor = true;
			// 
			// btnOK
			// 
			this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOK.Location = new System.Drawing.Point(71, 485);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(90, 23);
			this.btnOK.TabIndex = 18;
			this.btnOK.Text = "OK";
			this.btnOK.UseVisualStyleBackColor = true;
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// lstQuick
			// 
			this.lstQuick.FormattingEnabled = true;
			this.lstQuick.ItemHeight = 12;
			this.lstQuick.Items.AddRange(new object[] {
														  "(デフォルト)",
														  "スタンダード (20×20)",
														  "ミニ (16×16)",
														  "ラージ (24×24)",
														  "世界樹 (35×30)",
														  "クロニクル (25×25)",
														  "ルネサンス (23×23)"});
			this.lstQuick.Location = new System.Drawing.Point(167, 35);
			this.lstQuick.Name = "lstQuick";
			this.lstQuick.Size = new System.Drawing.Size(139, 112);
			this.lstQuick.TabIndex = 1;
			this.lstQuick.SelectedIndexChanged += new System.EventHandler(this.lstQuick_SelectedIndexChanged);
			// 
			// txtQuickText
			// 
			this.txtQuickText.AcceptsReturn = true;
			this.txtQuickText.Location = new System.Drawing.Point(169, 156);
			this.txtQuickText.Multiline = true;
			this.txtQuickText.Name = "txtQuickText";
			this.txtQuickText.ReadOnly = true;
			this.txtQuickText.Size = new System.Drawing.Size(137, 103);
			this.txtQuickText.TabIndex = 12;
			this.txtQuickText.Text = "クイック設定向けの説明を表示します。\r\n";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(167, 14);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(61, 12);
			this.label4.TabIndex = 0;
			this.label4.Text = "クイック設定";
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.btnTrapFile);
			this.groupBox3.Controls.Add(this.btnAreaFile);
			this.groupBox3.Controls.Add(this.label7);
			this.groupBox3.Controls.Add(this.txtTrap);
			this.groupBox3.Controls.Add(this.label6);
			this.groupBox3.Controls.Add(this.label5);
			this.groupBox3.Controls.Add(this.txtArea);
			this.groupBox3.Location = new System.Drawing.Point(14, 265);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(292, 95);
			this.groupBox3.TabIndex = 11;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "外部使用画像の設定";
			// 
			// btnTrapFile
			// 
			this.btnTrapFile.Location = new System.Drawing.Point(238, 43);
			this.btnTrapFile.Name = "btnTrapFile";
			this.btnTrapFile.Size = new System.Drawing.Size(48, 19);
			this.btnTrapFile.TabIndex = 6;
			this.btnTrapFile.Text = "参照";
			this.btnTrapFile.UseVisualStyleBackColor = true;
			this.btnTrapFile.Click += new System.EventHandler(this.btnTrapFile_Click);
			// 
			// btnAreaFile
			// 
			this.btnAreaFile.Location = new System.Drawing.Point(238, 18);
			this.btnAreaFile.Name = "btnAreaFile";
			this.btnAreaFile.Size = new System.Drawing.Size(48, 19);
			this.btnAreaFile.TabIndex = 5;
			this.btnAreaFile.Text = "参照";
			this.btnAreaFile.UseVisualStyleBackColor = true;
			this.btnAreaFile.Click += new System.EventHandler(this.btnAreaFile_Click);
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(6, 71);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(141, 12);
			this.label7.TabIndex = 4;
			this.label7.Text = "注：再起動後有効になります";
			// 
			// txtTrap
			// 
			this.txtTrap.Location = new System.Drawing.Point(52, 43);
			this.txtTrap.Name = "txtTrap";
			this.txtTrap.Size = new System.Drawing.Size(180, 19);
			this.txtTrap.TabIndex = 3;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(6, 46);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(40, 12);
			this.label6.TabIndex = 2;
			this.label6.Text = "アイコン";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(6, 21);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(30, 12);
			this.label5.TabIndex = 1;
			this.label5.Text = "エリア";
			// 
			// txtArea
			// 
			this.txtArea.Location = new System.Drawing.Point(52, 18);
			this.txtArea.Name = "txtArea";
			this.txtArea.Size = new System.Drawing.Size(180, 19);
			this.txtArea.TabIndex = 0;
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(12, 369);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(83, 12);
			this.label8.TabIndex = 13;
			this.label8.Text = "HTML出力雛形";
			// 
			// txtHtmlBase
			// 
			this.txtHtmlBase.Location = new System.Drawing.Point(101, 366);
			this.txtHtmlBase.Name = "txtHtmlBase";
			this.txtHtmlBase.Size = new System.Drawing.Size(151, 19);
			this.txtHtmlBase.TabIndex = 14;
			// 
			// btnHtmlBase
			// 
			this.btnHtmlBase.Location = new System.Drawing.Point(258, 366);
			this.btnHtmlBase.Name = "btnHtmlBase";
			this.btnHtmlBase.Size = new System.Drawing.Size(48, 19);
			this.btnHtmlBase.TabIndex = 15;
			this.btnHtmlBase.Text = "参照";
			this.btnHtmlBase.UseVisualStyleBackColor = true;
			this.btnHtmlBase.Click += new System.EventHandler(this.btnHtmlBase_Click);
			// 
			// chkMouseWheel
			// 
			this.chkMouseWheel.AutoSize = true;
			this.chkMouseWheel.Location = new System.Drawing.Point(12, 394);
			this.chkMouseWheel.Name = "chkMouseWheel";
			this.chkMouseWheel.Size = new System.Drawing.Size(226, 16);
			this.chkMouseWheel.TabIndex = 16;
			this.chkMouseWheel.Text = "マウスホイールによる項目変更を有効にする";
			this.chkMouseWheel.UseVisualStyleBackColor = true;
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.rdbOpenDoorType);
			this.groupBox4.Controls.Add(this.rdbBlockDoorType);
			this.groupBox4.Location = new System.Drawing.Point(14, 416);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Size = new System.Drawing.Size(147, 44);
			this.groupBox4.TabIndex = 17;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "ドア表示タイプ";
			// 
			// rdbOpenDoorType
			// 
			this.rdbOpenDoorType.AutoSize = true;
			this.rdbOpenDoorType.Location = new System.Drawing.Point(69, 18);
			this.rdbOpenDoorType.Name = "rdbOpenDoorType";
			this.rdbOpenDoorType.Size = new System.Drawing.Size(57, 16);
			this.rdbOpenDoorType.TabIndex = 1;
			this.rdbOpenDoorType.TabStop = true;
			this.rdbOpenDoorType.Text = "タイプ２";
			this.rdbOpenDoorType.UseVisualStyleBackColor = true;
			// 
			// rdbBlockDoorType
			// 
			this.rdbBlockDoorType.AutoSize = true;
			this.rdbBlockDoorType.Location = new System.Drawing.Point(6, 18);
			this.rdbBlockDoorType.Name = "rdbBlockDoorType";
			this.rdbBlockDoorType.Size = new System.Drawing.Size(57, 16);
			this.rdbBlockDoorType.TabIndex = 0;
			this.rdbBlockDoorType.TabStop = true;
			this.rdbBlockDoorType.Text = "タイプ１";
			this.rdbBlockDoorType.UseVisualStyleBackColor = true;
			// 
			// Form_Setting
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(323, 520);
			this.Controls.Add(this.groupBox4);
			this.Controls.Add(this.chkMouseWheel);
			this.Controls.Add(this.btnHtmlBase);
			this.Controls.Add(this.txtHtmlBase);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.txtQuickText);
			this.Controls.Add(this.lstQuick);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.nmrUndoLimit);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.chkDrawAxis);
			this.Controls.Add(this.nmrMapY);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.nmrMapX);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form_Setting";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "設定";
			this.Load += new System.EventHandler(this.Form_Setting_Load);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form_Setting_FormClosed);
			((System.ComponentModel.ISupportInitialize)(this.nmrMapX)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.nmrMapY)).EndInit();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.nmrUndoLimit)).EndInit();
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#region コンストラクタ

		/// <summary>
		/// InitializeComponent creates every control and wires the handlers, so it must run before
		/// the Load event fills the controls from SettingData.
		/// </summary>
		public Form_Setting()
		{
			//
			// Windows フォーム デザイナ サポートに必要です。
			//
			InitializeComponent();
		}

		#endregion

		private System.Windows.Forms.NumericUpDown nmrMapX;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.NumericUpDown nmrMapY;
		private System.Windows.Forms.CheckBox chkDrawAxis;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.CheckBox chkAxisTop;
		private System.Windows.Forms.CheckBox chkAxisRight;
		private System.Windows.Forms.CheckBox chkAxisLeft;
		private System.Windows.Forms.CheckBox chkAxisBottom;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.RadioButton rdbOriginUp;
		private System.Windows.Forms.RadioButton rdbOriginDown;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.NumericUpDown nmrUndoLimit;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.ListBox lstQuick;
		private System.Windows.Forms.TextBox txtQuickText;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.GroupBox groupBox3;
		private System.Windows.Forms.Button btnTrapFile;
		private System.Windows.Forms.Button btnAreaFile;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.TextBox txtTrap;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox txtArea;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.TextBox txtHtmlBase;
		private System.Windows.Forms.Button btnHtmlBase;
		private System.Windows.Forms.CheckBox chkMouseWheel;
		/// <summary>
		/// Set by the caller before the dialog is shown, then read in Form_Setting_Load and updated
		/// in place by btnOK_Click, so the caller sees the edits through its own reference.
		/// </summary>
		public Setting SettingData;
		private System.Windows.Forms.GroupBox groupBox4;
		private System.Windows.Forms.RadioButton rdbOpenDoorType;
		private System.Windows.Forms.RadioButton rdbBlockDoorType;

		private void Form_Setting_Load(object sender, System.EventArgs e)
		{
			// NumericUpDown throws ArgumentOutOfRangeException when Value falls outside
			// Minimum..Maximum. Both map sizes have a minimum of 4 and the default maximum of 100,
			// so a stored width of 2 would throw here.
			nmrMapX.Value = SettingData.MapWidth;
			nmrMapY.Value = SettingData.MapHeight;
			// Each side is a bit test. If AxisDisp holds Left and Bottom, masking with MAD_TOP
			// gives 0, so Top stays unchecked while Left and Bottom are checked.
			chkAxisTop.Checked = ((SettingData.AxisDisp & (int)MapAxisDisp.MAD_TOP) == (int)MapAxisDisp.MAD_TOP);
			chkAxisRight.Checked = ((SettingData.AxisDisp & (int)MapAxisDisp.MAD_RIGHT) == (int)MapAxisDisp.MAD_RIGHT);
			chkAxisBottom.Checked = ((SettingData.AxisDisp & (int)MapAxisDisp.MAD_BOTTOM) == (int)MapAxisDisp.MAD_BOTTOM);
			chkAxisLeft.Checked = ((SettingData.AxisDisp & (int)MapAxisDisp.MAD_LEFT) == (int)MapAxisDisp.MAD_LEFT);
			chkDrawAxis.Checked = SettingData.AxisFlag;
			// The side boxes can be edited only while axis drawing is on, and
			// chkDrawAxis_CheckedChanged keeps this in step afterwards.
			groupBox1.Enabled = chkDrawAxis.Checked;
			// Origin 1 selects top-left, and every other value falls to bottom-left.
			if( SettingData.Origin == 1 ){
				rdbOriginUp.Checked = true;
			}else{
				rdbOriginDown.Checked = true;
			}
			// UndoLimit must lie in 1..100 (the set minimum and the default maximum), or this
			// assignment throws.
			nmrUndoLimit.Value = SettingData.UndoLimit;
			txtArea.Text = SettingData.AreaIconFile;
			txtTrap.Text = SettingData.TrapIconFile;
			txtHtmlBase.Text = SettingData.HtmlBaseFile;
			chkMouseWheel.Checked = SettingData.UseMouseWheel;
			// Unknown door types fall back to block doors, so one of the two radio buttons is
			// always checked.
			switch( SettingData.MapDoorType ){
				case DoorType.BlockDoor:	rdbBlockDoorType.Checked = true;	break;
				case DoorType.OpenDoor:		rdbOpenDoorType.Checked = true;		break;
				default:					rdbBlockDoorType.Checked = true;	break;
			}
		}

		private void chkDrawAxis_CheckedChanged(object sender, System.EventArgs e)
		{
			groupBox1.Enabled = chkDrawAxis.Checked;
		}

		private void rdbOriginDown_CheckedChanged(object sender, System.EventArgs e)
		{
		}

		private void rdbOriginUp_CheckedChanged(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// A preset overwrites only the size, axis and origin controls, leaving the undo limit,
		/// file paths, mouse wheel and door type as they are. Index 0 "(デフォルト)" and -1 (no
		/// selection) reach the default case, which only clears the description.
		/// </summary>
		private void lstQuick_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			switch( lstQuick.SelectedIndex ){
				case 1:		//スタンダード (20×20)
					nmrMapX.Value = 20;
					nmrMapY.Value = 20;
					chkDrawAxis.Checked = true;
					groupBox1.Enabled = true;
					chkAxisTop.Checked = false;
					chkAxisLeft.Checked = true;
					chkAxisBottom.Checked = true;
					chkAxisRight.Checked = false;
					// Both origin buttons sit in groupBox2, so checking one unchecks the other.
					rdbOriginDown.Checked = true;
					txtQuickText.Text = "スタンダードな3DダンジョンRPGに適した設定です。";
					break;
				case 2:		//ミニ (16×16)
					nmrMapX.Value = 16;
					nmrMapY.Value = 16;
					chkDrawAxis.Checked = true;
					groupBox1.Enabled = true;
					chkAxisTop.Checked = false;
					chkAxisLeft.Checked = true;
					chkAxisBottom.Checked = true;
					chkAxisRight.Checked = false;
					rdbOriginDown.Checked = true;
					txtQuickText.Text = "旧世代携帯機向け3DダンジョンRPGに適した設定です。";
					break;
				case 3:		//ラージ (24×24)
					nmrMapX.Value = 24;
					nmrMapY.Value = 24;
					chkDrawAxis.Checked = true;
					groupBox1.Enabled = true;
					chkAxisTop.Checked = false;
					chkAxisLeft.Checked = true;
					chkAxisBottom.Checked = true;
					chkAxisRight.Checked = false;
					rdbOriginDown.Checked = true;
					txtQuickText.Text = "一部ユーザーシナリオに適した設定です。";
					break;
				case 4:		//世界樹 (35×30)
					// This is the only preset with unequal width and height, top and left axis
					// labels, and a top-left origin.
					nmrMapX.Value = 35;
					nmrMapY.Value = 30;
					chkDrawAxis.Checked = true;
					groupBox1.Enabled = true;
					chkAxisTop.Checked = true;
					chkAxisLeft.Checked = true;
					chkAxisBottom.Checked = false;
					chkAxisRight.Checked = false;
					rdbOriginUp.Checked = true;
					txtQuickText.Text = "有名携帯機用ダンジョンRPGに適した設定です。";
					break;
				case 5:		//クロニクル (25×25)
					nmrMapX.Value = 25;
					nmrMapY.Value = 25;
					chkDrawAxis.Checked = true;
					groupBox1.Enabled = true;
					chkAxisTop.Checked = false;
					chkAxisLeft.Checked = true;
					chkAxisBottom.Checked = true;
					chkAxisRight.Checked = false;
					rdbOriginDown.Checked = true;
					txtQuickText.Text = "存在自体がマニアックな国産外伝作品に適した設定です。";
					break;
				case 6:		//ルネサンス (23×23)

					nmrMapX.Value = 23;
					nmrMapY.Value = 23;
					chkDrawAxis.Checked = true;
					groupBox1.Enabled = true;
					chkAxisTop.Checked = false;
					chkAxisLeft.Checked = true;
					chkAxisBottom.Checked = true;
					chkAxisRight.Checked = false;
					rdbOriginDown.Checked = true;
					txtQuickText.Text = "携帯機向けルネサンス作品に適した設定です。";
					break;
				default:	//デフォルト
					txtQuickText.Text = "";
					break;
			}
		}

		/// <summary>
		/// btnOK also carries DialogResult.OK, so the modal dialog closes after this handler
		/// returns, and the caller receives DialogResult.OK with SettingData already updated.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// The decimal-to-int cast truncates, but the spinners use the default of zero decimal
			// places, so the values are whole.
			SettingData.MapWidth = (int)(nmrMapX.Value);
			SettingData.MapHeight = (int)(nmrMapY.Value);
			int v = 0;
			// Each side is one flag of MapAxisDisp, so summing equals OR as long as the flags are
			// distinct bits; e.g. Left and Bottom checked store Left + Bottom, and Load reads them
			// back with the same masks.
			if( chkAxisTop.Checked ){		v += (int)MapAxisDisp.MAD_TOP;		}	
			if( chkAxisRight.Checked ){		v += (int)MapAxisDisp.MAD_RIGHT;	}	
			if( chkAxisBottom.Checked ){	v += (int)MapAxisDisp.MAD_BOTTOM;	}	
			if( chkAxisLeft.Checked ){		v += (int)MapAxisDisp.MAD_LEFT;	}	
			SettingData.AxisDisp = v;
			SettingData.AxisFlag = chkDrawAxis.Checked;
			// Origin is stored as 1 for top-left and 0 otherwise, which matches the test in
			// Form_Setting_Load.
			if( rdbOriginUp.Checked ){
				SettingData.Origin = 1;
			}else{
				SettingData.Origin = 0;
			}
			SettingData.UndoLimit = (int)nmrUndoLimit.Value;
			SettingData.AreaIconFile = txtArea.Text;
			SettingData.TrapIconFile = txtTrap.Text;
			SettingData.HtmlBaseFile = txtHtmlBase.Text;
			SettingData.UseMouseWheel = chkMouseWheel.Checked;
			// If neither door button were checked, MapDoorType would keep its previous value; Load
			// always checks one of them.
			if( rdbBlockDoorType.Checked ){		SettingData.MapDoorType = DoorType.BlockDoor;	}else 
			if( rdbOpenDoorType.Checked ){		SettingData.MapDoorType = DoorType.OpenDoor;	}
		}

		private void Form_Setting_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
		}

		private void btnAreaFile_Click(object sender, System.EventArgs e)
		{
			// The using block disposes the dialog. FileName is pre-filled with the current text so
			// the dialog starts from the existing path, and cancelling leaves the text box
			// unchanged.
			using( OpenFileDialog ofd = new OpenFileDialog() ){
				ofd.Multiselect = false;
				ofd.Filter = "PNGファイル (*.png)|*.png|BMPファイル (*.bmp)|*.bmp";
				ofd.FileName = txtArea.Text;
				if( ofd.ShowDialog() == DialogResult.OK ){
					txtArea.Text = ofd.FileName;
				}
			}
		}

		private void btnTrapFile_Click(object sender, System.EventArgs e)
		{
			// Same pattern as btnAreaFile_Click, but for the icon image path in txtTrap.
			using( OpenFileDialog ofd = new OpenFileDialog() ){
				ofd.Multiselect = false;
				ofd.Filter = "PNGファイル (*.png)|*.png|BMPファイル (*.bmp)|*.bmp";
				ofd.FileName = txtTrap.Text;
				if( ofd.ShowDialog() == DialogResult.OK ){
					txtTrap.Text = ofd.FileName;
				}
			}
		}

		private void btnHtmlBase_Click(object sender, System.EventArgs e)
		{
			// Same pattern with a text/all-files filter. The chosen path is copied into
			// txtHtmlBase as is; nothing here opens or checks the file.
			using( OpenFileDialog ofd = new OpenFileDialog() ){
				ofd.Multiselect = false;
				ofd.Filter = "テキストファイル (*.txt)|*.txt|すべてのファイル (*.*)|*.*";
				ofd.FileName = txtHtmlBase.Text;
				if( ofd.ShowDialog() == DialogResult.OK ){
					txtHtmlBase.Text = ofd.FileName;
				}
			}
		}
	}
}
