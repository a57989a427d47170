/*
 * A two-number dialog reused for map size, shift, cell size and preview position, chosen by Mode.
 * The caller sets Mode and the starting values (X, Y, CellSize, Limit_X, Limit_Y), then calls
 * InitForm to set each box's range and value. When the form closes, NewMap writes the numbers into
 * parent.map_x and map_y, and the other modes store them in X and Y for the caller to read.
 */
using System;
using System.Windows.Forms;

namespace Mapic {
	public partial class Form_newMap : Form {
		public Mapic.Form1 parent;
		public int Mode;	//D_Modeに従う
		/// <summary>マスのサイズ</summary>
		public int CellSize;
		/// <summary>マップのX長さ(64を超えない)</summary>
		public int Limit_X;
		/// <summary>マップのY長さ(64を超えない)</summary>
		public int Limit_Y;
		private int x;
		private int y;

		public int X {
			get { return x; }
			set { x = value; }
		}
		public int Y {
			get { return y; }
			set { y = value; }
		}

		public Form_newMap() {
			InitializeComponent();
		}

		/// <summary>
		/// NumericUpDown throws ArgumentOutOfRangeException for a Value outside Minimum..Maximum.
		/// So x and y must be 4..100 for NewMap and Resize, CellSize 16..32, and x and y within
		/// 0..Limit_X and 0..Limit_Y for Preview.
		/// </summary>
		public void InitForm() {
			switch ((D_Mode)Mode) {
				case D_Mode.NewMap:
				case D_Mode.Resize:
					this.Text = "マップサイズ指定";
					this.nmrX.Maximum = 100;
					this.nmrX.Minimum = 4;
					this.nmrX.Value = x;
					this.nmrY.Maximum = 100;
					this.nmrY.Minimum = 4;
					this.nmrY.Value = y;
					break;
				case D_Mode.Shift:
					this.Text = "マップシフト";
					this.nmrX.Maximum = 20;
					this.nmrX.Minimum = -20;
					this.nmrX.Value = 0;
					this.nmrY.Maximum = 20;
					this.nmrY.Minimum = -20;
					this.nmrY.Value = 0;
					break;
				case D_Mode.CellSize:
					this.Text = "方眼のサイズ";
					this.nmrX.Maximum = 32;
					this.nmrX.Minimum = 16;
					this.nmrX.Value = CellSize;
					this.nmrY.Maximum = 32;
					this.nmrY.Minimum = 16;
					this.nmrY.Value = CellSize;
					break;
				case D_Mode.Preview:
					this.Text = "プレビュー位置座標";
					this.nmrX.Maximum = Limit_X;
					this.nmrX.Minimum = 0;
					this.nmrX.Value = x;
					this.nmrY.Maximum = Limit_Y;
					this.nmrY.Minimum = 0;
					this.nmrY.Value = y;
					break;
			}
		}

		private void btnEnter_Click(object sender, EventArgs e) {
			this.Close();
		}

		/// <summary>
		/// FormClosed fires for the button and for the title-bar close alike, so values are stored
		/// either way.
		/// </summary>
		private void Form_newMap_FormClosed(object sender, FormClosedEventArgs e) {
			switch ((D_Mode)Mode) {
				case D_Mode.NewMap:
					parent.map_x = (int)nmrX.Value;
					parent.map_y = (int)nmrY.Value;
					break;
				case D_Mode.Shift:
				case D_Mode.CellSize:
				case D_Mode.Preview:
				case D_Mode.Resize:
					x = (int)nmrX.Value;
					y = (int)nmrY.Value;
					break;
			}
		}
	}
}
