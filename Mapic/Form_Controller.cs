/*
 * A tool window for walking through the map's grid of cells and laying walls as it goes. Arrow
 * buttons or keys move a cursor with wrap-around at the edges. Each step encloses newly visited
 * cells with walls, opens the shared wall between the two cells and records a Moving entry on an
 * undo stack. The door, one-way, area, trap and text commands edit the last recorded move by
 * popping it, changing the map around it and pushing it back. Because of that, a single undo
 * reverts both the step and what was set on it. The map, icon sets and origin must be assigned
 * before Load, and the form's Owner must be set, because draw refreshes it after every change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Mapic
{
	/// <summary>
	/// Controller のフォーム
	/// </summary>
	public class Form_Controller : Form
	{
		private System.ComponentModel.IContainer components;

		private System.Windows.Forms.Button upButton, leftButton, rightButton, downButton;
		private System.Windows.Forms.GroupBox axisGroup;
		private System.Windows.Forms.NumericUpDown axisX;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.NumericUpDown axisY;
		private System.Windows.Forms.GroupBox directionGroup;
		private System.Windows.Forms.ComboBox directionBox;
		private System.Windows.Forms.CheckBox directionCheck;
		private System.Windows.Forms.Button endButton, undoButton, doorButton, oneWayButton, oneWayDoorButton, areaButton, btnArea, btnTrap, trapButton, textButton;
		private System.Windows.Forms.Label label3, label4, label5;
		private System.Windows.Forms.Button btnText;

		/// <summary>
		/// 使用する迷路のデータ
		/// </summary>
		private MapData map;

		/// <summary>
		/// マップの原点 (0:左下、1:左上)
		/// </summary>
		private int origin;

		/// <summary>
		/// ひとつ前の移動を表す構造体
		/// </summary>
		private struct Moving
		{
			/// <summary>
			/// X and Y are the destination cell of the step in internal coordinates, where row 0 is
			/// the top row. Direction is 0 to 3 for up, right, down and left.
			/// </summary>
			public int    X, Y, Direction;
			/// <summary>
			/// Visited is true when the destination was already visited before the step. NewMove is
			/// true when the start cell was enclosed by this step. BreakFlag records that the
			/// shared wall was opened. The remaining flags record what the set* commands added, so
			/// UndoMove can remove it.
			/// </summary>
			public bool   Visited, NewMove,
			              BreakFlag, DoorFlag, OneWayFlag,// : 移動中に設定したフラグ系
 			              AreaFlag, FloorFlag;            // : エリア・床
		}

		/// <summary>
		/// 各マスの訪問状態
		/// </summary>
		private bool[,] visitFlag;

		/// <summary>
		/// 移動記録
		/// </summary>
		private List<Moving> movingStack;

		/// <summary>
		/// スタックポインタ
		/// </summary>
		private int movingStackPointer;

		/// <summary>
		/// undo の限界
		/// </summary>
		private int undoMax = 10000;

		/// <summary>
		/// 迷路に使用するエリアアイコン
		/// </summary>
		private IconList areaIcon;

		/// <summary>
		/// 迷路に使用するトラップアイコン
		/// </summary>
		private IconList trapIcon;

		/// <summary>
		/// 迷路に使用するフォントの種類
		/// </summary>
		private string mapFontType;

		/// <summary>
		/// 迷路に使用するエリア描画タイプ
		/// </summary>
		private byte areaDrawType;

		/// <summary>
		/// 迷路に使用するトラップ描画タイプ
		/// </summary>
		private byte trapDrawType;

		/// <summary>
		/// 迷路に使用するテキスト描画タイプ
		/// </summary>
		private byte textDrawType;

		/// <summary>
		/// リソースの解放
		/// </summary>
		/// <param name="disposing">マネージリソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Builds and lays out the controls and wires their events. directionCheck starts checked,
		/// so relative (facing-based) movement is the default, and undoButton starts disabled until
		/// pushMovingStack first runs.
		/// </summary>
		private void InitializeComponent()
		{
			this.upButton = new System.Windows.Forms.Button();
			this.leftButton = new System.Windows.Forms.Button();
			this.rightButton = new System.Windows.Forms.Button();
			this.downButton = new System.Windows.Forms.Button();
			this.axisGroup = new System.Windows.Forms.GroupBox();
			this.label2 = new System.Windows.Forms.Label();
			this.axisY = new System.Windows.Forms.NumericUpDown();
			this.axisX = new System.Windows.Forms.NumericUpDown();
			this.label1 = new System.Windows.Forms.Label();
			this.directionGroup = new System.Windows.Forms.GroupBox();
			this.directionBox = new System.Windows.Forms.ComboBox();
			this.directionCheck = new System.Windows.Forms.CheckBox();
			this.endButton = new System.Windows.Forms.Button();
			this.undoButton = new System.Windows.Forms.Button();
			this.doorButton = new System.Windows.Forms.Button();
			this.oneWayButton = new System.Windows.Forms.Button();
			this.oneWayDoorButton = new System.Windows.Forms.Button();
			this.areaButton = new System.Windows.Forms.Button();
			this.btnArea = new System.Windows.Forms.Button();
			this.btnTrap = new System.Windows.Forms.Button();
			this.trapButton = new System.Windows.Forms.Button();
			this.textButton = new System.Windows.Forms.Button();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.btnText = new System.Windows.Forms.Button();
			this.axisGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.axisY)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.axisX)).BeginInit();
			this.directionGroup.SuspendLayout();
			this.SuspendLayout();
			// 
			// upButton
			// 
			this.upButton.Location = new System.Drawing.Point(12, 12);
			this.upButton.Name = "upButton";
			this.upButton.Size = new System.Drawing.Size(89, 27);
			this.upButton.TabIndex = 0;
			this.upButton.Text = "↑";
			this.upButton.UseVisualStyleBackColor = true;
			this.upButton.Click += new System.EventHandler(this.upButton_Click);
			// 
			// leftButton
			// 
			this.leftButton.Location = new System.Drawing.Point(12, 45);
			this.leftButton.Name = "leftButton";
			this.leftButton.Size = new System.Drawing.Size(42, 42);
			this.leftButton.TabIndex = 1;
			this.leftButton.Text = "←";
			this.leftButton.UseVisualStyleBackColor = true;
			this.leftButton.Click += new System.EventHandler(this.leftButton_Click);
			// 
			// rightButton
			// 
			this.rightButton.Location = new System.Drawing.Point(59, 45);
			this.rightButton.Name = "rightButton";
			this.rightButton.Size = new System.Drawing.Size(42, 42);
			this.rightButton.TabIndex = 2;
			this.rightButton.Text = "→";
			this.rightButton.UseVisualStyleBackColor = true;
			this.rightButton.Click += new System.EventHandler(this.rightButton_Click);
			// 
			// downButton
			// 
			this.downButton.Location = new System.Drawing.Point(12, 93);
			this.downButton.Name = "downButton";
			this.downButton.Size = new System.Drawing.Size(89, 27);
			this.downButton.TabIndex = 3;
			this.downButton.Text = "↓";
			this.downButton.UseVisualStyleBackColor = true;
			this.downButton.Click += new System.EventHandler(this.downButton_Click);
			// 
			// axisGroup
			// 
			this.axisGroup.Controls.Add(this.label2);
			this.axisGroup.Controls.Add(this.axisY);
			this.axisGroup.Controls.Add(this.axisX);
			this.axisGroup.Controls.Add(this.label1);
			this.axisGroup.Location = new System.Drawing.Point(107, 12);
			this.axisGroup.Name = "axisGroup";
			this.axisGroup.Size = new System.Drawing.Size(77, 75);
			this.axisGroup.TabIndex = 4;
			this.axisGroup.TabStop = false;
			this.axisGroup.Text = "座標";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(6, 48);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(12, 12);
			this.label2.TabIndex = 7;
			this.label2.Text = "Y";
			// 
			// axisY
			// 
			this.axisY.Location = new System.Drawing.Point(24, 46);
			this.axisY.Name = "axisY";
			this.axisY.Size = new System.Drawing.Size(47, 19);
			this.axisY.TabIndex = 6;
			this.axisY.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.axisY.ValueChanged += new System.EventHandler(this.axisY_ValueChanged);
			// 
			// axisX
			// 
			this.axisX.Location = new System.Drawing.Point(24, 18);
			this.axisX.Name = "axisX";
			this.axisX.Size = new System.Drawing.Size(47, 19);
			this.axisX.TabIndex = 5;
			this.axisX.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.axisX.ValueChanged += new System.EventHandler(this.axisX_ValueChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(6, 20);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(12, 12);
			this.label1.TabIndex = 5;
			this.label1.Text = "X";
			// 
			// directionGroup
			// 
			this.directionGroup.Controls.Add(this.directionBox);
			this.directionGroup.Location = new System.Drawing.Point(190, 12);
			this.directionGroup.Name = "directionGroup";
			this.directionGroup.Size = new System.Drawing.Size(77, 49);
			this.directionGroup.TabIndex = 5;
			this.directionGroup.TabStop = false;
			this.directionGroup.Text = "方向";
			// 
			// directionBox
			// 
			this.directionBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.directionBox.FormattingEnabled = true;
			this.directionBox.Items.AddRange(new object[] {
            "↑",
            "→",
            "↓",
            "←"});
			this.directionBox.Location = new System.Drawing.Point(6, 20);
			this.directionBox.Name = "directionBox";
			this.directionBox.Size = new System.Drawing.Size(65, 20);
			this.directionBox.TabIndex = 6;
			// 
			// directionCheck
			// 
			this.directionCheck.AutoSize = true;
			this.directionCheck.Checked = true;
			this.directionCheck.CheckState = System.Windows.Forms.CheckState.Checked;
			this.directionCheck.Location = new System.Drawing.Point(107, 99);
			this.directionCheck.Name = "directionCheck";
			this.directionCheck.Size = new System.Drawing.Size(97, 16);
			this.directionCheck.TabIndex = 6;
			this.directionCheck.Text = "向きを利用する";
			this.directionCheck.UseVisualStyleBackColor = true;
			this.directionCheck.CheckedChanged += new System.EventHandler(this.directionCheck_CheckedChanged);
			// 
			// endButton
			// 
			this.endButton.Location = new System.Drawing.Point(210, 93);
			this.endButton.Name = "endButton";
			this.endButton.Size = new System.Drawing.Size(57, 27);
			this.endButton.TabIndex = 21;
			this.endButton.Text = "終了";
			this.endButton.UseVisualStyleBackColor = true;
			this.endButton.Click += new System.EventHandler(this.endButton_Click);
			// 
			// undoButton
			// 
			this.undoButton.Enabled = false;
			this.undoButton.Location = new System.Drawing.Point(210, 67);
			this.undoButton.Name = "undoButton";
			this.undoButton.Size = new System.Drawing.Size(57, 20);
			this.undoButton.TabIndex = 7;
			this.undoButton.Text = "UNDO";
			this.undoButton.UseVisualStyleBackColor = true;
			this.undoButton.Click += new System.EventHandler(this.undoButton_Click);
			// 
			// doorButton
			// 
			this.doorButton.Location = new System.Drawing.Point(12, 139);
			this.doorButton.Name = "doorButton";
			this.doorButton.Size = new System.Drawing.Size(80, 31);
			this.doorButton.TabIndex = 8;
			this.doorButton.Text = "ドア配置(&1)";
			this.doorButton.UseVisualStyleBackColor = true;
			this.doorButton.Click += new System.EventHandler(this.doorButton_Click);
			// 
			// oneWayButton
			// 
			this.oneWayButton.Location = new System.Drawing.Point(98, 139);
			this.oneWayButton.Name = "oneWayButton";
			this.oneWayButton.Size = new System.Drawing.Size(80, 31);
			this.oneWayButton.TabIndex = 9;
			this.oneWayButton.Text = "一方通行(&2)";
			this.oneWayButton.UseVisualStyleBackColor = true;
			this.oneWayButton.Click += new System.EventHandler(this.oneWayButton_Click);
			// 
			// oneWayDoorButton
			// 
			this.oneWayDoorButton.Location = new System.Drawing.Point(187, 139);
			this.oneWayDoorButton.Name = "oneWayDoorButton";
			this.oneWayDoorButton.Size = new System.Drawing.Size(80, 31);
			this.oneWayDoorButton.TabIndex = 10;
			this.oneWayDoorButton.Text = "一方ドア(&3)";
			this.oneWayDoorButton.UseVisualStyleBackColor = true;
			this.oneWayDoorButton.Click += new System.EventHandler(this.oneWayDoorButton_Click);
			// 
			// areaButton
			// 
			this.areaButton.Location = new System.Drawing.Point(12, 176);
			this.areaButton.Name = "areaButton";
			this.areaButton.Size = new System.Drawing.Size(80, 31);
			this.areaButton.TabIndex = 11;
			this.areaButton.Text = "エリア(&4)";
			this.areaButton.UseVisualStyleBackColor = true;
			this.areaButton.Click += new System.EventHandler(this.areaButton_Click);
			// 
			// btnArea
			// 
			this.btnArea.BackColor = System.Drawing.Color.White;
			this.btnArea.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnArea.Location = new System.Drawing.Point(38, 213);
			this.btnArea.Name = "btnArea";
			this.btnArea.Size = new System.Drawing.Size(16, 16);
			this.btnArea.TabIndex = 14;
			this.btnArea.UseVisualStyleBackColor = false;
			this.btnArea.Click += new System.EventHandler(this.btnArea_Click);
			// 
			// btnTrap
			// 
			this.btnTrap.BackColor = System.Drawing.Color.White;
			this.btnTrap.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnTrap.Location = new System.Drawing.Point(121, 213);
			this.btnTrap.Name = "btnTrap";
			this.btnTrap.Size = new System.Drawing.Size(16, 16);
			this.btnTrap.TabIndex = 15;
			this.btnTrap.UseVisualStyleBackColor = false;
			this.btnTrap.Click += new System.EventHandler(this.btnTrap_Click);
			// 
			// trapButton
			// 
			this.trapButton.Location = new System.Drawing.Point(98, 176);
			this.trapButton.Name = "trapButton";
			this.trapButton.Size = new System.Drawing.Size(80, 31);
			this.trapButton.TabIndex = 12;
			this.trapButton.Text = "アイコン(&5)";
			this.trapButton.UseVisualStyleBackColor = true;
			this.trapButton.Click += new System.EventHandler(this.trapButton_Click);
			// 
			// textButton
			// 
			this.textButton.Location = new System.Drawing.Point(187, 176);
			this.textButton.Name = "textButton";
			this.textButton.Size = new System.Drawing.Size(80, 31);
			this.textButton.TabIndex = 13;
			this.textButton.Text = "文字(&6)";
			this.textButton.UseVisualStyleBackColor = true;
			this.textButton.Click += new System.EventHandler(this.textButton_Click);
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(57, 215);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(19, 12);
			this.label3.TabIndex = 17;
			this.label3.Text = "(&7)";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(144, 215);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(19, 12);
			this.label4.TabIndex = 18;
			this.label4.Text = "(&8)";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(232, 215);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(19, 12);
			this.label5.TabIndex = 20;
			this.label5.Text = "(&9)";
			// 
			// btnText
			// 
			this.btnText.BackColor = System.Drawing.Color.White;
			this.btnText.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnText.Location = new System.Drawing.Point(210, 213);
			this.btnText.Name = "btnText";
			this.btnText.Size = new System.Drawing.Size(16, 16);
			this.btnText.TabIndex = 16;
			this.btnText.UseVisualStyleBackColor = false;
			this.btnText.Click += new System.EventHandler(this.btnText_Click);
			// 
			// Form_Controller
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(287, 239);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.btnText);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.textButton);
			this.Controls.Add(this.trapButton);
			this.Controls.Add(this.btnTrap);
			this.Controls.Add(this.btnArea);
			this.Controls.Add(this.areaButton);
			this.Controls.Add(this.oneWayDoorButton);
			this.Controls.Add(this.oneWayButton);
			this.Controls.Add(this.doorButton);
			this.Controls.Add(this.undoButton);
			this.Controls.Add(this.endButton);
			this.Controls.Add(this.directionCheck);
			this.Controls.Add(this.directionGroup);
			this.Controls.Add(this.axisGroup);
			this.Controls.Add(this.downButton);
			this.Controls.Add(this.rightButton);
			this.Controls.Add(this.leftButton);
			this.Controls.Add(this.upButton);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "Form_Controller";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "方向入力マッピング";
			this.Load += new System.EventHandler(this.Form_Controller_Load);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form_Controller_FormClosed);
			this.axisGroup.ResumeLayout(false);
			this.axisGroup.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.axisY)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.axisX)).EndInit();
			this.directionGroup.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// 迷路のデータ
		/// </summary>
		public MapData MapData
		{
			set {map = value;}
		}

		/// <summary>
		/// 迷路および座標軸の原点
		/// </summary>
		public int Origin
		{
			// A value of 1 makes the Y spinner equal the internal row. Any other value flips it,
			// so that shown Y = Height - 1 - row.
			set {origin = value;}
		}

		/// <summary>
		/// Undoの保存回数
		/// </summary>
		public int MAXUndo
		{
			set
			{
				// Zero or negative values are ignored, which keeps the default limit of 10000
				// entries.
				if(value > 0)
				{
					undoMax = value;
				}
			}
		}

		/// <summary>
		/// 使用するエリアアイコンのセット
		/// </summary>
		public IconList AreaIcon
		{
			set {areaIcon = value;}
		}

		/// <summary>
		/// 使用するトラップアイコンのセット
		/// </summary>
		public IconList TrapIcon
		{
			set {trapIcon = value;}
		}

		/// <summary>
		/// マップに使用するフォントの種類
		/// </summary>
		public string MapFontType
		{
			set {mapFontType = value;}
		}

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public Form_Controller()
		{
			InitializeComponent();
		}

		/// <summary>
		/// コントローラのロード時
		/// </summary>
		private void Form_Controller_Load(object sender, EventArgs e)
		{
			// Form_Main側から適切な値がセットされているかどうかチェック
			if(map == null || trapIcon == null || areaIcon == null)
			{
				// Returning right after Close keeps the rest of Load from dereferencing the
				// missing data; FormClosed tolerates a null map for this case.
				Close();
				return;
			}
			// movingStack を初期化する
			movingStack = new List<Moving>();
			// 座標の最大値の設定
			axisX.Minimum = 0;
			// The spinner ranges are limited to valid cell indices, so every position read back
			// from them can index Wall and visitFlag directly.
			axisX.Maximum = map.Width  - 1;
			axisY.Minimum = 0;
			axisY.Maximum = map.Height - 1;
			// draw reads SelectedIndex, so a direction must be selected before the first draw.
			directionBox.SelectedIndex = 0;
			directionGroup.Enabled = directionCheck.Checked;
			// visitFlag の初期化
			visitFlag = new bool[map.Width, map.Height];
			for(int x = 0; x < map.Width; x ++)
			{
				for(int y = 0; y < map.Height; y ++)
				{
					// Any cell that already has wall or door bits counts as visited. SetMove then
					// won't enclose it again, and RemoveWall won't strip walls shared with it.
					if(map.Wall[x, y] == 0)
					{
						visitFlag[x, y] = false;
					}
					else
					{
						visitFlag[x, y] = true;
					}
				}
			}
			// 表示の更新
			map.DrawArrowFlag = true;
			draw();
		}

		/// <summary>
		/// ↑ボタンが押された時
		/// </summary>
		private void upButton_Click(object sender, EventArgs e)
		{
			MoveDirection(0);
		}

		/// <summary>
		/// 指定した方向へ移動する
		/// 0:上 1:右 2:下 3:左
		/// </summary>
		private void MoveDirection(int direction)
		{
			// The caller encodes a modifier as a multiple of 4. revType 0 is a plain step, 1
			// (Shift) also places an area, and 2 (Ctrl) moves only the cursor without laying
			// walls.
			int revType, x, y;// : ctrl で 2 反転
			// For example, Shift+Right passes 5, which gives revType 1 and direction 1; Ctrl+Up
			// passes 8, which gives revType 2 and direction 0.
			revType = direction / 4;
			while(direction < 0)
			{
				direction += 4;
			}
			direction %= 4;
			// 現在地を x, y へ
			if(origin == 1)
			{
				// Converts the spinner position to internal coordinates. With origin 0 and Height
				// 10, a shown Y of 0 is row 9.
				x = (int)axisX.Value;
				y = (int)axisY.Value;
			}
			else
			{
				x =  (int)axisX.Value;
				y = map.Height - 1 - (int)axisY.Value;
			}
			// Absolute mode: the key itself is the direction, and the facing box just follows it.
			if(!directionCheck.Checked)
			{
				directionBox.SelectedIndex = direction;
				// 壁を張る
				if(revType < 2)
				{
					SetMove( x, y, direction);
					// FreeRun だったら、エリアを設定
					if(revType == 1 && map.Area[this.peekMovingStack().X, this.peekMovingStack().Y] == 0)
					{
						this.setArea();// 履歴を残す
					}
				}
				// 座標軸を更新（move処理なし）
				if(origin == 1)
				{
					// The cursor moves with wrap-around even in Ctrl mode. Setting Value fires
					// ValueChanged, which redraws.
					switch(direction)
					{
					case 0:
						// Moving up from row 0 with Height 10 gives (0 + 9) % 10 = 9, which wraps
						// to the bottom row; adding Height - 1 instead of subtracting 1 keeps the
						// operand non-negative.
						axisY.Value = (y + map.Height - 1) % map.Height;
						break;
					case 1:
						axisX.Value = (x + 1) % map.Width;
						break;
					case 2:
						axisY.Value = (y + 1) % map.Height;
						break;
					case 3:
						axisX.Value = (x + map.Width - 1) % map.Width;
						break;
					}
				}
				else
				{
					switch(direction)
					{
					case 0:
						// The same wrap is done on the internal row, then flipped back. With
						// Height 10 and a shown Y of 0 (row 9), up gives row 8, which is shown as
						// Y 1.
						axisY.Value = map.Height - 1 - (y + map.Height - 1) % map.Height;
						break;
					case 1:
						axisX.Value = (x + 1) % map.Width;
						break;
					case 2:
						axisY.Value = map.Height - 1 - (y + 1) % map.Height;
						break;
					case 3:
						axisX.Value = (x + map.Width - 1) % map.Width;
						break;
					}
				}
			}
			else//if(!directionCheck.Checked)の終端 : 壁を張る。その後方向・座標を更新
			{
				// Relative mode: only the forward key (0) steps, in the facing direction. Right,
				// down and left turn the facing instead.
				if(direction == 0)
				{
					int selectDir = directionBox.SelectedIndex % 4;
					// 壁を張る
					if(revType < 2)
					{
						SetMove( x, y, selectDir);
						// FreeRun だったら、エリアを設定
						if(revType == 1 && map.Area[this.peekMovingStack().X, this.peekMovingStack().Y] == 0)
						{
								this.setArea();// 履歴を残す
						}
					}
					// 座標軸を更新
					int x2, y2;
					switch(selectDir)
					{
					case 0:
						x2 = x;
						y2 = (y + map.Height - 1) % map.Height;
						break;
					case 1:
						x2 = (x + 1) % map.Width;
						y2 = y;
						break;
					case 2:
						x2 = x;
						y2 = (y + 1) % map.Height;
						break;
					case 3:
						x2 = (x + map.Width - 1) % map.Width;
						y2 = y;
						break;
					default:
						x2 = x;
						y2 = (y + map.Height - 1) % map.Height;
						break;
					}
					// The step uses the same neighbour formula as SetMove, so the cursor lands on
					// the cell that SetMove recorded.
					axisX.Value = x2;
					if(origin == 1)
					{
						axisY.Value = y2;
					}
					else
					{
						axisY.Value = map.Height - 1 - y2;
					}
				}
				else
				{
					// Turning adds the key to the facing: facing right (1) plus left (3) gives (1
					// + 3) % 4 = 0 (up), and down (2) reverses the facing. Modifiers are ignored
					// when turning.
					directionBox.SelectedIndex = (directionBox.SelectedIndex + direction) % 4;
				}
			}
			// Redraws once more so that a change to the facing alone also reaches the map.
			draw();
		}

		/// <summary>
		/// ←ボタンが押された時
		/// </summary>
		private void leftButton_Click(object sender, EventArgs e)
		{
			MoveDirection(3);
		}

		/// <summary>
		/// →ボタンが押された時
		/// </summary>
		private void rightButton_Click(object sender, EventArgs e)
		{
			MoveDirection(1);
		}

		/// <summary>
		/// ↓ボタンが押された時
		/// </summary>
		private void downButton_Click(object sender, EventArgs e)
		{
			MoveDirection(2);
		}

		/// <summary>
		/// (x, y) から direction に向かって壁を作る
		/// </summary>
		private void SetMove(int x, int y, int direction)
		{
			Moving moving = new Moving();
			while(x < 0)
			{
				x += map.Width;
			}
			// Wraps any integer into range, for example x = -1 with Width 10 becomes 9; the loops
			// handle negatives because % keeps the sign in C#.
			x %= map.Width;
			while(y < 0)
			{
				y += map.Height;
			}
			y %= map.Height;
			while(direction < 0)
			{
				direction += 4;
			}
			direction %= 4;
			moving.Direction = direction;
			// 現在地(x, y) に壁を作る
			if(!visitFlag[x, y])
			{
				// A cell entered for the first time is fully enclosed before the passage is
				// opened, so unexplored sides stay walled.
				SetWall(x, y);
				visitFlag[x, y] = true;
				moving.NewMove = true;
			}
			else
			{
				moving.NewMove = false;
			}
			// (x, y) から direction 方向へ一歩踏み出した後の Position を(x2, y2)に格納
			int x2, y2;
			// Finds the neighbour one step in direction, with wrap-around; the same switch is
			// repeated in SetWall, RemoveWall and MoveDirection.
			switch(direction)
			{
			case 0:
				x2 = x;
				y2 = (y + map.Height - 1) % map.Height;
				break;
			case 1:
				x2 = (x + 1) % map.Width;
				y2 = y;
				break;
			case 2:
				x2 = x;
				y2 = (y + 1) % map.Height;
				break;
			case 3:
				x2 = (x + map.Width - 1) % map.Width;
				y2 = y;
				break;
			default:
				x2 = x;
				y2 = (y + map.Height - 1) % map.Height;
				break;
			}
			moving.X = x2;
			moving.Y = y2;
			// 踏み出した先にも壁を張る
			if(!visitFlag[x2, y2])
			{
				// Visited = false here tells UndoMove that the destination was enclosed by this
				// step and must be released.
				SetWall(x2, y2);
				visitFlag[x2, y2] = true;
				moving.Visited = false;
			}
			else
			{
				moving.Visited = true;
			}
			// undo の記録 : 踏み出す前がスタートであることを踏まえて記録する
			moving.BreakFlag = false;
			// The passage is opened only when both cells carry the wall bit. A wall present on one
			// side only, as setOneWay leaves it, is kept as it is.
			int wallCount = 0;
			// (x, y) -> (x2, y2)方向への壁チェック
			if(((map.Wall[x, y] >> direction) & 1) == 1)
			{
				wallCount ++;
			}
			// (x2, y2) -> (x, y)方向への壁チェック
			if(((map.Wall[x2, y2] >> ((direction + 2) % 4)) & 1) == 1)
			{
				wallCount ++;
			}
			// Clearing with XOR is safe because both bits were just checked to be set. For
			// example, moving right (1) from x = 3 clears bit 2 at x = 3 and bit 8 (direction 3)
			// at x = 4.
			if(wallCount >= 2)
			{
				// (x, y) と (x2, y2) の間の壁を壊す
				map.Wall[x, y] ^= (byte)(1 << direction);
				map.Wall[x2, y2] ^= (byte)(1 << ((direction + 2) % 4));
				moving.BreakFlag = true;
			}
			// The entry is always recorded, even when nothing changed, so each step can be undone.
			pushMovingStack(moving);
		}

		/// <summary>
		/// (x, y)に壁を張る
		/// </summary>
		private void SetWall(int x, int y)
		{
			while(x < 0)
			{
				x += map.Width;
			}
			x %= map.Width;
			while(y < 0)
			{
				y += map.Height;
			}
			y %= map.Height;
			// Sets all four wall bits of the cell and the facing bit in each neighbour. The shared
			// edge stays consistent from both sides; for example, the wall up (bit 1) pairs with
			// the neighbour's wall down (bit 4).
			for(int direction = 0;direction < 4;direction ++)
			{
				// (x, y) の壁に direction 方向の壁を設定
				map.Wall[x, y] = (byte)(map.Wall[x, y] | (1 << direction));
				// direction 方向の(x2, y2)に反対方向の壁を張る
				int x2, y2;
				switch(direction)
				{
				case 0:
					x2 = x;
					y2 = (y + map.Height - 1) % map.Height;
					break;
				case 1:
					x2 = (x + 1) % map.Width;
					y2 = y;
					break;
				case 2:
					x2 = x;
					y2 = (y + 1) % map.Height;
					break;
				case 3:
					x2 = (x + map.Width - 1) % map.Width;
					y2 = y;
					break;
				default:
					x2 = x;
					y2 = (y + map.Height - 1) % map.Height;
					break;
				}
				map.Wall[x2, y2] = (byte)(map.Wall[x2, y2] | (1 << ((direction + 2) % 4)));
			}
		}

		/// <summary>
		/// (x, y)の壁を削除する(訪問済みの場合)
		/// </summary>
		private void RemoveWall(int x, int y)
		{
			while(x < 0)
			{
				x += map.Width;
			}
			x %= map.Width;
			while(y < 0)
			{
				y += map.Height;
			}
			y %= map.Height;
			//(x, y) の各方向の壁に対して
			for(int direction = 0;direction < 4;direction ++)
			{
				// direction 方向の(x2, y2)を求める
				int x2, y2;
				// Only walls toward neighbours that are still unvisited are cleared. Walls shared
				// with visited cells stay, because they belong to those cells' enclosures too.
				switch(direction)
				{
				case 0:
					x2 = x;
					y2 = (y + map.Height - 1) % map.Height;
					break;
				case 1:
					x2 = (x + 1) % map.Width;
					y2 = y;
					break;
				case 2:
					x2 = x;
					y2 = (y + 1) % map.Height;
					break;
				case 3:
					x2 = (x + map.Width - 1) % map.Width;
					y2 = y;
					break;
				default:
					x2 = x;
					y2 = (y + map.Height - 1) % map.Height;
					break;
				}
				// (x2, y2)が未訪問ならば(x, y), (x2, y2)間の壁を削除
				if(!visitFlag[x2, y2])
				{
					// (x, y)の壁を削除
					if(((map.Wall[x, y] >> direction) & 1) == 1)
					{
						map.Wall[x, y] ^= (byte)(1 << direction);
					}
					// (x2, y2)の壁を削除
					if(((map.Wall[x2, y2] >> ((direction + 2) % 4)) & 1) == 1)
					{
						map.Wall[x2, y2] ^= (byte)(1 << ((direction + 2) % 4));
					}
				}
			}
		}

		/// <summary>
		/// Undo する。
		/// </summary>
		private void UndoMove()
		{
			// Also reached by Ctrl+Z and the UNDO button; with nothing recorded it does nothing.
			if(movingStackPointer <= 0)
			{
				return;
			}
			Moving moving = popMovingStack();
			int oldX, oldY;
			// Recovers the start cell by stepping back from the destination. For example,
			// Direction 1 with X 0 and Width 10 gives oldX = 9.
			switch(moving.Direction)
			{
			case 0:
				oldX = moving.X;
				oldY = (moving.Y + 1) % map.Height;
				break;
			case 1:
				oldX = (moving.X + map.Width - 1) % map.Width;
				oldY = moving.Y;
				break;
			case 2:
				oldX = moving.X;
				oldY = (moving.Y + map.Height - 1) % map.Height;
				break;
			case 3:
				oldX = (moving.X + 1) % map.Width;
				oldY = moving.Y;
				break;
			default:
				oldX = moving.X;
				oldY = (moving.Y + 1) % map.Height;
				break;
			}
			// 設定したエリア・トラップを undo
			if(moving.AreaFlag)
			{
				// Only values whose flag is set are reset to 0.
				map.Area [moving.X, moving.Y] = 0;
			}
			if(moving.FloorFlag)
			{
				map.Floor[moving.X, moving.Y] = 0;
			}
			// 追加した壁を undo
			if(!moving.Visited)
			{
				// The destination's visited flag must be cleared before the start cell is released
				// below, so that RemoveWall(oldX, oldY) also clears their shared edge.
				this.RemoveWall(moving.X, moving.Y);
				visitFlag[moving.X, moving.Y] = false;
			}
			if(moving.DoorFlag)
			{
				// A DoorFlag entry holds door bits (16 << direction) on both sides of the edge, as
				// setDoor leaves them; each bit is cleared only if it is present.
				if((map.Wall[oldX, oldY] & (16 << moving.Direction)) == (16 << moving.Direction))
				{
					map.Wall[oldX, oldY] ^= (byte)(16 << moving.Direction);
				}
				if((map.Wall[moving.X, moving.Y] & (16 << ((moving.Direction + 2) % 4))) == (16 << ((moving.Direction + 2) % 4)))
				{
					map.Wall[moving.X, moving.Y] ^= (byte)(16 << ((moving.Direction + 2) % 4));
				}
				moving.DoorFlag = false;
			}
			if(moving.OneWayFlag)
			{
				// One-way doors also use OneWayFlag. Clearing a door bit at the start cell and the
				// one-sided wall at the destination reverts both setOneWay and setOneWayDoor.
				if((map.Wall[oldX, oldY] & (16 << moving.Direction)) == (16 << moving.Direction))
				{
					map.Wall[oldX, oldY] ^= (byte)(16 << moving.Direction);
				}
				if((map.Wall[moving.X, moving.Y] & (1 << ((moving.Direction + 2) % 4))) == (1 << ((moving.Direction + 2) % 4)))
				{
					map.Wall[moving.X, moving.Y] ^= (byte)(1 << ((moving.Direction + 2) % 4));
				}
			}
			// 壁を元に戻す
			if(moving.BreakFlag)
			{
				// Sets the wall bits with OR rather than toggling them, so they end up set
				// whatever the flag branches above left behind.
				map.Wall[ oldX,  oldY] = (byte)(map.Wall[oldX, oldY] | (1 << moving.Direction));
				map.Wall[moving.X, moving.Y] = (byte)(map.Wall[moving.X, moving.Y] | (1 << ((moving.Direction + 2) % 4)));

			}
			// 訪問記録のない場合、(oldX, oldY)の訪問記録の消去
			if(moving.NewMove)
			{
				// Releasing the start cell last sees the destination already unvisited, so the
				// whole passage disappears when both cells were new.
				this.RemoveWall(oldX, oldY);
				visitFlag[oldX, oldY] = false;
			}
			// 座標軸の変更
			if(origin == 1)
			{
				// Restores the cursor to the start cell in shown coordinates.
				axisX.Value = oldX;
				axisY.Value = oldY;
			}
			else
			{
				axisX.Value = oldX;
				axisY.Value = map.Height - 1 - oldY;
			}
			// 方向の変更
			directionBox.SelectedIndex = moving.Direction;
			// The facing is restored to the undone step's direction.
			draw();
		}

		/// <summary>
		/// 向きを利用するか否かのチェックが変更された時
		/// </summary>
		private void directionCheck_CheckedChanged(object sender, EventArgs e)
		{
			directionGroup.Enabled = directionCheck.Checked;
		}

		/// <summary>
		/// 終了ボタンが押された時
		/// </summary>
		private void endButton_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// フォーム全体でのキーイベントの設定
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Handles only the Win32 key-down messages (WM_KEYDOWN, and WM_SYSKEYDOWN sent with
			// Alt). All other messages go to the base handler.
			if(msg.Msg == 0x100 || msg.Msg == 0x104)
			{
				// The modifiers are stripped so that the switch matches the bare key; they are
				// tested separately from keyData.
				Keys newKeyData = (keyData & Keys.KeyCode);
				int keyFlag = 0;
				switch(newKeyData)
				{
				case Keys.Down:
				case Keys.S:
					// Shift is tested first, so Shift+Ctrl acts as Shift.
					if((keyData & Keys.Shift) == Keys.Shift)
					{
						keyFlag = 1;
					}
					else if((keyData & Keys.Control) == Keys.Control)
					{
						keyFlag = 2;
					}
					// For example, Ctrl+S gives 2 + 2 * 4 = 10, which MoveDirection reads as
					// direction 2 with revType 2.
					MoveDirection(2 + keyFlag * 4);// n * 4 + 2 の形でキー判定
					return true;
				case Keys.Up :
				case Keys.W:
					if((keyData & Keys.Shift) == Keys.Shift)
					{
						keyFlag = 1;
					}
					else if((keyData & Keys.Control) == Keys.Control)
					{
						keyFlag = 2;
					}
					MoveDirection(0 + keyFlag * 4);// n * 4 + 0 の形でキー判定
					return true;
				case Keys.Right:
				case Keys.D:
					if((keyData & Keys.Shift) == Keys.Shift)
					{
						keyFlag = 1;
					}
					else if((keyData & Keys.Control) == Keys.Control)
					{
						keyFlag = 2;
					}
					MoveDirection(1 + keyFlag * 4);// n * 4 + 1 の形でキー判定
					return true;
				case Keys.Left :
				case Keys.A:
					if((keyData & Keys.Shift) == Keys.Shift)
					{
						keyFlag = 1;
					}
					else if((keyData & Keys.Control) == Keys.Control)
					{
						keyFlag = 2;
					}
					MoveDirection(3 + keyFlag * 4);// n * 4 + 3 の形でキー判定
					return true;
				case Keys.Z:
					// Without Ctrl or with an empty stack, Z falls through to the base handler.
					if(movingStackPointer > 0 && (keyData & Keys.Control) == Keys.Control)
					{
						UndoMove();
						return true;
					}
					return base.ProcessCmdKey(ref msg, keyData);
				// Digits on the main row and on the number pad both map to the same commands as
				// the buttons with the same accelerators.
				case Keys.D1:	// ドア配置
				case Keys.NumPad1:
					setDoor();
					return true;
				case Keys.D2:	// 一方通行
				case Keys.NumPad2:
					setOneWay();
					return true;
				case Keys.D3:	// 一方ドア
				case Keys.NumPad3:
					setOneWayDoor();
					return true;
				case Keys.D4:	// エリア
				case Keys.NumPad4:
					setArea();
					return true;
				case Keys.D5:	// トラップ
				case Keys.NumPad5:
					setTrap();
					return true;
				case Keys.D6:	// 文字
				case Keys.NumPad6:
					setText();
					return true;
				case Keys.D7:	// エリアの変更
				case Keys.NumPad7:
					setUseArea();
					return true;
				case Keys.D8:	// トラップの変更
				case Keys.NumPad8:
					setUseTrap();
					return true;
				case Keys.D9:	// 文字の変更
				case Keys.NumPad9:
					setUseText();
					return true;
				default:
					return base.ProcessCmdKey (ref msg, keyData);
				}
			}
			else
			{
				return base.ProcessCmdKey (ref msg, keyData);
			}
		}

		/// <summary>
		/// フォームが閉じられた時
		/// </summary>
		private void Form_Controller_FormClosed(object sender, FormClosedEventArgs e)
		{
			// 表示の更新 (Load が map なしで閉じた時は何もしない)
			if(map != null)
			{
				// The arrow is hidden once the controller is gone.
				map.DrawArrowFlag = false;
			}
		}

		/// <summary>
		/// 表示を更新する
		/// </summary>
		private void draw()
		{
			// Hands the cursor to the map in internal coordinates, then has the owner repaint.
			map.ArrowDirection = directionBox.SelectedIndex;
			if(origin == 1)
			{
				map.ArrowX = (int)axisX.Value;
				map.ArrowY = (int)axisY.Value;
			}
			else
			{
				map.ArrowX = (int)axisX.Value;
				// Undoes the origin flip: with Height 10, a shown Y of 2 is row 7.
				map.ArrowY = map.Height - 1 - (int)axisY.Value;
			}
			// Owner must be non-null here, otherwise this call throws.
			Owner.Refresh();
		}

		/// <summary>
		/// X軸の値が変更された時
		/// </summary>
		private void axisX_ValueChanged(object sender, EventArgs e)
		{
			draw();
		}

		/// <summary>
		/// Y軸の値が変更された時
		/// </summary>
		private void axisY_ValueChanged(object sender, EventArgs e)
		{
			draw();
		}

		/// <summary>
		/// MovingStackにプッシュする
		/// </summary>
		private void pushMovingStack(Moving value)
		{
			// After undos the pointer is below Count. The undone entries past it are discarded, so
			// a new move starts a fresh history.
			if(movingStackPointer < movingStack.Count)
			{
				movingStack.RemoveRange (movingStackPointer, movingStack.Count - movingStackPointer);
			}
			movingStack.Add(value);
			// Drops the oldest entries beyond the limit. With undoMax 3 and three entries, a push
			// makes four, and the entry at index 0 is removed.
			while(movingStack.Count > undoMax)
			{
				movingStack.RemoveAt(0);
				movingStack.TrimExcess();
			}
			// The pointer always equals Count after a push.
			movingStackPointer = movingStack.Count;
			undoButton.Enabled = true;
		}

		/// <summary>
		/// MovingStackからポップする
		/// </summary>
		private Moving popMovingStack()
		{
			// On an empty stack this returns a default Moving (all zero, all flags false). Callers
			// check the pointer first, so this case isn't used by them.
			if(movingStackPointer <= 0)
			{
				return new Moving();
			}
			// The entry stays in the list; only the pointer moves. pushMovingStack overwrites it,
			// which is how the set* commands replace the top entry.
			Moving result = (Moving)movingStack[movingStackPointer - 1];
			movingStackPointer --;
			if(movingStackPointer <= 0)
			{
				undoButton.Enabled = false;
			}
			return result;
		}

		/// <summary>
		/// MovingStackから取り出す
		/// </summary>
		private Moving peekMovingStack()
		{
			// Reads the top entry without moving the pointer.
			if(movingStackPointer <= 0)
			{
				return new Moving();
			}
			Moving result = (Moving)movingStack[movingStackPointer - 1];
			return result;
		}
		/// <summary>
		/// UNDOボタンが押された時
		/// </summary>
		private void undoButton_Click(object sender, EventArgs e)
		{
			UndoMove();
		}

		/// <summary>
		/// ドア配置する
		/// </summary>
		private void setDoor()
		{
			// A door needs a recorded step to know which edge to use.
			if(movingStackPointer <= 0)
			{
				return;
			}
			Moving moving = popMovingStack();
			int moveX = moving.X;
			int moveY = moving.Y;
			int faceX, faceY;
			// The face cell is the start cell of the last step. For example, Direction 0 (up) to
			// row 4 gives face row 5.
			switch(moving.Direction)
			{
			case 0:
				faceX = moveX;
				faceY = (moveY + 1) % map.Height;
				break;
			case 1:
				faceX = (moveX - 1 + map.Width) % map.Width;
				faceY = moveY;
				break;
			case 2:
				faceX = moveX;
				faceY = (moveY - 1 + map.Height) % map.Height;
					break;
			case 3:
				faceX = (moveX + 1) % map.Width;
				faceY = moveY;
				break;
			default:
				faceX = moveX;
				faceY = (moveY + 1) % map.Height;
				break;
			}
			// 一方通行の削除
			if((map.Wall[moveX, moveY] & (1 << ((moving.Direction + 2) % 4))) == (1 << ((moving.Direction + 2) % 4)))
			{
				// Clears any one-way wall or door on the destination's side of the edge, then the
				// same bits on the start side, so that only the new door remains.
				map.Wall[moveX, moveY] ^= (byte)(1 << ((moving.Direction + 2) % 4));
			}
			// 一方ドアの削除
			if((map.Wall[moveX, moveY] & (16 << ((moving.Direction + 2) % 4))) == (16 << ((moving.Direction + 2) % 4)))
			{
				map.Wall[moveX, moveY] ^= (byte)(16 << ((moving.Direction + 2) % 4));
			}
			// 逆方向設定の初期化
			if((map.Wall[faceX, faceY] & (1 << (moving.Direction))) == (1 << moving.Direction))
			{
				map.Wall[faceX, faceY] ^= (byte)(1 << moving.Direction);
			}
			if((map.Wall[faceX, faceY] & (16 << moving.Direction)) == (16 << moving.Direction))
			{
				map.Wall[faceX, faceY] ^= (byte)(16 << moving.Direction);
			}
			// ドアの設置
			map.Wall[faceX, faceY] = (byte)(map.Wall[faceX, faceY] | (16 << moving.Direction));
			// A door is the door bit set on both sides of the edge, with no wall bits.
			map.Wall[moveX, moveY] = (byte)(map.Wall[moveX, moveY] | (16 << ((moving.Direction + 2) % 4)));
			moving.DoorFlag = true;
			// Pushing back the popped entry replaces it, so undo reverts the step together with
			// the door.
			pushMovingStack(moving);
			draw();
		}

		/// <summary>
		/// 一方通行にする
		/// </summary>
		private void setOneWay()
		{
			if(movingStackPointer <= 0)
			{
				return;
			}
			// Pops the last step for the same reason as setDoor, so that the one-way edit shares
			// its undo entry.
			Moving moving = popMovingStack();
			int moveX = moving.X;
			int moveY = moving.Y;
			int faceX, faceY;
			switch(moving.Direction)
			{
			case 0:
				faceX = moveX;
				faceY = (moveY + 1) % map.Height;
				break;
			case 1:
				faceX = (moveX - 1 + map.Width) % map.Width;
				faceY = moveY;
				break;
			case 2:
				faceX = moveX;
				faceY = (moveY - 1 + map.Height) % map.Height;
					break;
			case 3:
				faceX = (moveX + 1) % map.Width;
				faceY = moveY;
				break;
			default:
				faceX = moveX;
				faceY = (moveY + 1) % map.Height;
				break;
			}
			// 一方ドアの削除
			if((map.Wall[moveX, moveY] & (16 << ((moving.Direction + 2) % 4))) == (16 << ((moving.Direction + 2) % 4)))
			{
				map.Wall[moveX, moveY] ^= (byte)(16 << ((moving.Direction + 2) % 4));
			}
			// 一方通行の削除
			if((map.Wall[moveX, moveY] & (1 << ((moving.Direction + 2) % 4))) == (1 << ((moving.Direction + 2) % 4)))
			{
				map.Wall[moveX, moveY] ^= (byte)(1 << ((moving.Direction + 2) % 4));
			}
			// 逆方向設定の初期化
			if((map.Wall[faceX, faceY] & (1 << (moving.Direction))) == (1 << moving.Direction))
			{
				map.Wall[faceX, faceY] ^= (byte)(1 << moving.Direction);
			}
			if((map.Wall[faceX, faceY] & (16 << moving.Direction)) == (16 << moving.Direction))
			{
				map.Wall[faceX, faceY] ^= (byte)(16 << moving.Direction);
			}
			// 一方通行の設置
			map.Wall[moveX, moveY] = (byte)(map.Wall[moveX, moveY] | (1 << ((moving.Direction + 2) % 4)));
			// Only the destination's side of the edge gets a wall bit. The passage stays open from
			// the start cell and is blocked coming back, and SetMove's two-sided check won't open
			// it later.
			moving.OneWayFlag = true;
			pushMovingStack(moving);
			draw();
		}

		/// <summary>
		/// 一方ドアにする
		/// </summary>
		private void setOneWayDoor()
		{
			if(movingStackPointer <= 0)
			{
				return;
			}
			// Works the same way as setOneWay, but leaves a door bit on the start side instead of
			// nothing.
			Moving moving = popMovingStack();
			int moveX = moving.X;
			int moveY = moving.Y;
			int faceX, faceY;
			switch(moving.Direction)
			{
			case 0:
				faceX = moveX;
				faceY = (moveY + 1) % map.Height;
				break;
			case 1:
				faceX = (moveX - 1 + map.Width) % map.Width;
				faceY = moveY;
				break;
			case 2:
				faceX = moveX;
				faceY = (moveY - 1 + map.Height) % map.Height;
				break;
			case 3:
				faceX = (moveX + 1) % map.Width;
				faceY = moveY;
				break;
			default:
				faceX = moveX;
				faceY = (moveY + 1) % map.Height;
				break;
			}
			// 一方通行の削除
			if((map.Wall[moveX, moveY] & (1 << ((moving.Direction + 2) % 4))) == (1 << ((moving.Direction + 2) % 4)))
			{
				map.Wall[moveX, moveY] ^= (byte)(1 << ((moving.Direction + 2) % 4));
			}
			// 一方ドアの削除
			if((map.Wall[moveX, moveY] & (16 << ((moving.Direction + 2) % 4))) == (16 << ((moving.Direction + 2) % 4)))
			{
				map.Wall[moveX, moveY] ^= (byte)(16 << ((moving.Direction + 2) % 4));
			}
			// 逆方向設定の初期化
			if((map.Wall[faceX, faceY] & (1 << (moving.Direction))) == (1 << moving.Direction))
			{
				map.Wall[faceX, faceY] ^= (byte)(1 << moving.Direction);
			}
			if((map.Wall[faceX, faceY] & (16 << moving.Direction)) == (16 << moving.Direction))
			{
				map.Wall[faceX, faceY] ^= (byte)(16 << moving.Direction);
			}
			// ドアの設置
			map.Wall[faceX, faceY]  = (byte)(map.Wall[faceX, faceY] | (16 << moving.Direction));
			map.Wall[moveX, moveY] = (byte)(map.Wall[moveX, moveY] | (1 << ((moving.Direction + 2) % 4)));
			// This sets OneWayFlag rather than DoorFlag because the undo branch for OneWayFlag
			// clears exactly this pair: the door at the start cell and the wall at the
			// destination.
			moving.OneWayFlag = true;
			pushMovingStack(moving);
			draw();
		}

		/// <summary>
		/// エリアを置く
		/// </summary>
		private void setArea()
		{
			if(movingStackPointer <= 0)
			{
				return;
			}
			Moving moving = popMovingStack();
			// Toggles the area: an empty cell gets the chosen areaDrawType, and any existing value
			// is reset to 0.
			if(map.Area[moving.X, moving.Y] == 0)
			{
				map.Area[moving.X, moving.Y] = areaDrawType;
				moving.AreaFlag = true;
			}
			else
			{
				map.Area[moving.X, moving.Y] = 0;
				moving.AreaFlag = false;
			}
			pushMovingStack(moving);
			draw();
		}

		/// <summary>
		/// トラップを置く
		/// </summary>
		private void setTrap()
		{
			if(movingStackPointer <= 0)
			{
				return;
			}
			Moving moving = popMovingStack();
			// Traps and text share the Floor array, so placing one over the other goes through the
			// else branch and clears it.
			if(map.Floor[moving.X, moving.Y] == 0)
			{
				map.Floor[moving.X, moving.Y] = trapDrawType;
				moving.FloorFlag = true;
			}
			else
			{
				map.Floor[moving.X, moving.Y] = 0;
				moving.FloorFlag = false;
			}
			pushMovingStack(moving);
			draw();
		}

		/// <summary>
		/// 文字を置く
		/// </summary>
		private void setText()
		{
			if(movingStackPointer <= 0)
			{
				return;
			}
			Moving moving = popMovingStack();
			// Repeated presses cycle the cell: empty, then the chosen character, then its lower
			// case if it is an uppercase ASCII letter, then empty.
			if(map.Floor[moving.X, moving.Y] == 0)
			{
				map.Floor[moving.X, moving.Y] = textDrawType;
				moving.FloorFlag = true;
			}
			else if(map.Floor[moving.X, moving.Y] > 64 && map.Floor[moving.X, moving.Y] < 91)
			{
				// 'A' (65) plus 32 gives 'a' (97). Only values from 65 to 90 (A to Z) take this
				// branch.
				map.Floor[moving.X, moving.Y] += 32;// 小文字になる
				moving.FloorFlag = true;
			}
			else
			{
				// Any other value, including a trap or a lower-case letter, clears the floor.
				map.Floor[moving.X, moving.Y] = 0;
				moving.FloorFlag = false;
			}
			pushMovingStack(moving);
			draw();
		}

		/// <summary>
		/// エリアを変更する
		/// </summary>
		private void setUseArea()
		{
			// Shows a modal choice dialog seeded with the current area type and keeps whatever
			// ChoiceItem holds when the dialog closes.
			using(Form_ChoiceDialog choice = new Form_ChoiceDialog())
			{
				choice.ChoiceMode  = Form_ChoiceDialog.AREA;// : =1エリア
				choice.Icons = areaIcon;
				choice.ChoiceItem  = areaDrawType;
				choice.StartPosition = FormStartPosition.CenterParent;
				choice.MapFontType = mapFontType;
				choice.ShowDialog();
				areaDrawType = choice.ChoiceItem;
				if(btnArea.BackgroundImage != null)
				{
					btnArea.BackgroundImage.Dispose();
				}
				// The button image previews the chosen area icon, indexed directly by its type.
				btnArea.BackgroundImage = areaIcon[areaDrawType];
				choice.Dispose();
			}
		}

		/// <summary>
		/// トラップを変更する
		/// </summary>
		private void setUseTrap()
		{
			using(Form_ChoiceDialog choice = new Form_ChoiceDialog())
			{
				choice.ChoiceMode  = Form_ChoiceDialog.TRAP;// : =2アイテム
				choice.Icons = trapIcon;
				choice.ChoiceItem  = trapDrawType;
				choice.StartPosition = FormStartPosition.CenterParent;
				choice.MapFontType = mapFontType;
				choice.ShowDialog();
				trapDrawType = choice.ChoiceItem;
				if(btnTrap.BackgroundImage != null)
				{
					btnTrap.BackgroundImage.Dispose();
				}
				// Trap types are offset by 16 from their icon index, so type 16 shows trapIcon[0].
				btnTrap.BackgroundImage = trapIcon[trapDrawType - 16];
				choice.Dispose();
			}
		}

		/// <summary>
		/// 文字のアイコンを変更する
		/// </summary>
		private void setUseText()
		{
			using(Form_ChoiceDialog choice = new Form_ChoiceDialog())
			{
				choice.ChoiceMode  = Form_ChoiceDialog.CHAR_ICON;// : テキスト
				choice.ChoiceItem  = textDrawType;
				choice.StartPosition = FormStartPosition.CenterParent;
				choice.MapFontType = mapFontType;
				choice.ShowDialog();
				textDrawType = choice.ChoiceItem;
				// Renders the chosen character as a 16 by 16 preview, because there is no icon
				// list for text.
				Bitmap working = new Bitmap(16, 16);
				Graphics graphic = Graphics.FromImage (working);
				char displayChar = (char)textDrawType;
				Font font = new Font(mapFontType, 13, FontStyle.Bold);
				SolidBrush brush = new SolidBrush(Color.SeaGreen);
				// Drawing at (-1, -1) shifts the glyph up and left to fit the 13-point bold text
				// into 16 pixels.
				graphic.DrawString(
					displayChar.ToString(),
					font,
					brush,
					-1, -1);
				font.Dispose();
				brush.Dispose();
				if(btnText.BackgroundImage != null)
				{
					btnText.BackgroundImage.Dispose();
				}
				// The new bitmap belongs to the button and is disposed on the next change.
				btnText.BackgroundImage = working;
				graphic.Dispose();
				choice.Dispose();
			}
		}

		/// <summary>
		/// ドアボタンが押された時
		/// </summary>
		private void doorButton_Click(object sender, EventArgs e)
		{
			setDoor();
		}

		/// <summary>
		/// 一方通行ボタンが押された時
		/// </summary>
		private void oneWayButton_Click(object sender, EventArgs e)
		{
			setOneWay();
		}

		/// <summary>
		/// 一方ドアボタンが押された時
		/// </summary>
		private void oneWayDoorButton_Click(object sender, EventArgs e)
		{
			setOneWayDoor();
		}

		/// <summary>
		/// エリア配置ボタンが押された時
		/// </summary>
		private void areaButton_Click(object sender, EventArgs e)
		{
			setArea();
		}

		/// <summary>
		/// アイコン配置ボタンが押された時
		/// </summary>
		private void trapButton_Click(object sender, EventArgs e)
		{
			setTrap();
		}

		/// <summary>
		/// 文字配置ボタンが押された時
		/// </summary>
		private void textButton_Click(object sender, EventArgs e)
		{
			setText();
		}

		/// <summary>
		/// エリアボタンが押された時
		/// </summary>
		private void btnArea_Click(object sender, EventArgs e)
		{
			// The small preview buttons open the choice dialogs, the same as keys 7 to 9.
			setUseArea();
		}

		/// <summary>
		/// トラップボタンが押された時
		/// </summary>
		private void btnTrap_Click(object sender, EventArgs e)
		{
			setUseTrap();
		}

		/// <summary>
		/// テキストボタンが押された時
		/// </summary>
		private void btnText_Click(object sender, EventArgs e)
		{
			// Opens the character choice, the same as key 9.
			setUseText();
		}
	}
}
