/*
 * Pops up a borderless picker of 16-pixel buttons, one per choosable item, and reports the chosen
 * byte code back through ChoiceItem. The caller sets ChoiceMode, Icons for area and trap modes,
 * MapFontType for letter mode, and ChoiceItem before showing the form. Load builds the grid for
 * that mode and focuses the button whose code matches the incoming ChoiceItem. A button click
 * overwrites ChoiceItem and closes the form. Leaving, deactivation or a right click on the form
 * closes it with ChoiceItem unchanged, so the caller reads the old value back.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Mapic
{
    public class Form_ChoiceDialog : Form
    {
        /// <summary>
        /// Chooses which grid Load builds: AREA, TRAP or CHAR_ICON; any other value leaves the form
        /// without buttons.
        /// </summary>
        public int ChoiceMode;
        private const int NUM_CHAR = 26;
        public const int AREA = 1;
        public const int TRAP = 2;
        public const int CHAR_ICON = 3;
        /// <summary>
        /// Used both ways: on entry it marks the button to focus, and after a button click it holds
        /// that button's Item code.
        /// </summary>
        public byte ChoiceItem;
        public IconList Icons;

        public string MapFontType = "Courier New";

        #region "コンポーネント設計"

        // System.ComponentModel.IContainer を必要とします。
        private IContainer components = null;

        public Form_ChoiceDialog()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // Form_ChoiceDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.PeachPuff;
            this.ClientSize = new System.Drawing.Size(283, 55);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_ChoiceDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "選択ダイアログ";
            this.Deactivate += new System.EventHandler(this.Form_ChoiceDialog_Deactivate);
            this.Load += new System.EventHandler(this.Form_ChoiceDialog_Load);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.Form_ChoiceDialog_MouseClick);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form_ChoiceDialog_FormClosed);
            this.Leave += new System.EventHandler(this.Form_ChoiceDialog_Leave);
            this.ResumeLayout(false);

        }

        #endregion


        private void Form_ChoiceDialog_Load(object sender, System.EventArgs e)
        {
            if (this.ChoiceMode == AREA) {
                // Area mode caps the grid at 256 buttons so every index fits the byte Item. The
                // height allows 20 pixels per full row of six plus a 48-pixel margin, e.g. 13
                // icons give 20*2+48 = 88.
                int n = Math.Min(256, this.Icons.Count);
                this.Width = 208;
                this.Height = 20 * (n / 6) + 48;
                for (int i = 0; i < n; i++) {
                    ItemButton btn_tmp = new ItemButton();
                    // Grid placement shared by all modes: rows are 20 pixels apart below a
                    // 16-pixel top, and columns sit at 16, 48, 80 and so on; e.g. i = 7 lands at
                    // Top 36, Left 48.
                    btn_tmp.Top = 20 * (i / 6) + 16;
                    btn_tmp.Left = 16 * ((i % 6) * 2 + 1);
                    btn_tmp.Width = 16;
                    btn_tmp.Height = 16;
                    btn_tmp.BackColor = Color.White;
                    btn_tmp.FlatStyle = FlatStyle.Flat;
                    btn_tmp.Item = (byte)i;
                    // Index 0 is shown blank and yields code 0.
                    btn_tmp.BackgroundImage = (i != 0 ? Icons[i] : null);
                    btn_tmp.Click += new EventHandler(btn_Click);
                    this.Controls.Add(btn_tmp);
                }
            }
            else if (this.ChoiceMode == TRAP) {
                this.Width = 208;
                int n = Math.Min(48, this.Icons.Count);
                this.Height = 20 * (n / 6) + 48;
                for (int i = 0; i < n; i++) {
                    ItemButton btn_tmp = new ItemButton();
                    btn_tmp.Top = 20 * (i / 6) + 16;
                    btn_tmp.Left = 16 * ((i % 6) * 2 + 1);
                    btn_tmp.Width = 16;
                    btn_tmp.Height = 16;
                    btn_tmp.BackColor = Color.White;
                    btn_tmp.FlatStyle = FlatStyle.Flat;
                    // Trap codes are offset by 16 except the first, so index 0 gives 0 and index 3
                    // gives 19.
                    btn_tmp.Item = (byte)(i != 0 ? i + 16 : 0);
                    btn_tmp.BackgroundImage = this.Icons[i];
                    btn_tmp.Click += new EventHandler(btn_Click);
                    this.Controls.Add(btn_tmp);
                }
            }
            else if (this.ChoiceMode == CHAR_ICON)
            {
                this.Width = 208;
                // The 26 letters fill rows 0 to 4, the last row at Top 96, so a fixed 128-pixel
                // height fits them.
                this.Height = 128;
                for (int i = 0; i < NUM_CHAR; i++)
                {
                    ItemButton btn_tmp = new ItemButton();
                    btn_tmp.Top = 20 * (i / 6) + 16;
                    btn_tmp.Left = 16 * ((i % 6) * 2 + 1);
                    btn_tmp.Width = 16;
                    btn_tmp.Height = 16;
                    btn_tmp.BackColor = Color.White;
                    btn_tmp.FlatStyle = FlatStyle.Flat;
                    // Each letter button returns its letter's character code, 65 for A through 90
                    // for Z.
                    btn_tmp.Item = (byte)(i + 65);
                    Bitmap tmp_bmp = new Bitmap(16, 16);
                    Graphics tmp_g = Graphics.FromImage(tmp_bmp);
                    char c = (char)(i+65);
                    Font font = new Font(MapFontType, 13, FontStyle.Bold);
                    SolidBrush brush = new SolidBrush(Color.SeaGreen);
                    tmp_g.DrawString(
                        c.ToString(), 
                        font,
                        brush, 
                        0, 0);
                    font.Dispose();
                    brush.Dispose();

                    btn_tmp.BackgroundImage = tmp_bmp;
                    tmp_g.Dispose();
                    btn_tmp.Click += new EventHandler(btn_Click);
                    this.Controls.Add(btn_tmp);
                }
            }

            // Only ItemButtons are added to the form, so the cast holds; if several buttons match,
            // the last one gets focus.
            foreach (ItemButton btn in this.Controls)
            {
                if (btn.Item == this.ChoiceItem)
                {
                    this.ActiveControl = btn;
                }
            }
        }

        /// <summary>
        /// Only clicks from ItemButtons change the result.
        /// </summary>
        private void btn_Click(object sender, System.EventArgs e)
        {
            if (sender is ItemButton)
            {
                ItemButton tmp = (ItemButton)sender;
                this.ChoiceItem = tmp.Item;
                this.Close();
            }
        }

        private void Form_ChoiceDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Disposing removes the button from Controls, so the list is walked from its end.
            for (int i = this.Controls.Count - 1; i >= 0; i--)
            {
                this.Controls[i].Dispose();
            }
        }

        private void Form_ChoiceDialog_Leave(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void Form_ChoiceDialog_Deactivate(object sender, System.EventArgs e)
        {
            this.Close();
        }

        private void Form_ChoiceDialog_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                this.Close();
            }
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }

}
