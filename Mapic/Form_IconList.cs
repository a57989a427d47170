/*
 * Shows a caller-supplied list of points as "(x,y)" strings in a borderless popup and hands the
 * chosen entry back through StrPoint. The caller sets IconList, and optionally FontSize, before
 * showing the form, because Load reads them to fill and size the list. Enter, a mouse click or the
 * form losing focus closes it. FormClosed then writes the selected item's text into StrPoint, so
 * callers read StrPoint after the form closes.
 */
namespace Mapic
{
    using System;
    using System.Drawing;
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Collections.Generic;

    public class Form_IconList : Form
    {
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.ListBox pointList;

        /// <summary>
        /// Must be assigned before the form loads, since Load reads its count and items.
        /// </summary>
        public List<Point> IconList;
        public string StrPoint;
        public float FontSize;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.pointList = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            // 
            // pointList
            // 
            this.pointList.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pointList.FormattingEnabled = true;
            this.pointList.ItemHeight = 12;
            this.pointList.Location = new System.Drawing.Point(12, 6);
            this.pointList.Name = "pointList";
            this.pointList.ScrollAlwaysVisible = true;
            this.pointList.Size = new System.Drawing.Size(93, 110);
            this.pointList.TabIndex = 0;
            this.pointList.MouseClick += new System.Windows.Forms.MouseEventHandler(this.pointList_MouseClick);
            this.pointList.SelectedIndexChanged += new System.EventHandler(this.pointList_SelectedIndexChanged);
            this.pointList.KeyDown += new System.Windows.Forms.KeyEventHandler(this.pointList_KeyDown);
            // 
            // Form_IconList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(124, 156);
            this.Controls.Add(this.pointList);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "Form_IconList";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "Form_IconList";
            this.Deactivate += new System.EventHandler(this.Form_IconList_Deactivate);
            this.Load += new System.EventHandler(this.Form_IconList_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form_IconList_FormClosed);
            this.ResumeLayout(false);

        }

        public Form_IconList()
        {
            InitializeComponent();
        }

        private void Form_IconList_Load(object sender, EventArgs e)
        {
            for (int i = 0; i < this.IconList.Count; i++)
            {
                string str = string.Format("({0},{1})", this.IconList[i].X, this.IconList[i].Y);
                this.pointList.Items.Add(str);
            }
            // FormClosed overwrites this value, so it only holds "" until the form closes.
            StrPoint = "";
            this.pointList.Top = 0;
            this.pointList.Left = 0;
            // Zero is the float default, which means the caller never set a size, so the list
            // falls back to 9.
            if (FontSize == 0)
            { FontSize = 9; }
            this.pointList.Font = new System.Drawing.Font("MS UI Gothic", FontSize);
            // With no border, the form's outer size equals the list box size, so the popup is
            // exactly the list.
            this.Width = this.pointList.Width;
            this.Height = this.pointList.Height;
            this.pointList.Focus();
            this.pointList.SelectedIndex = 0;
        }

        private void pointList_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter || e.KeyCode == Keys.Return)
            {
                this.StrPoint = (string)this.pointList.SelectedItem;
                Close();
            }
        }

        private void Form_IconList_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Runs on every close path, so StrPoint ends as the selected text, or null if nothing
            // is selected.
            this.StrPoint = (string)this.pointList.SelectedItem;
        }

        private void pointList_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void pointList_MouseClick(object sender, MouseEventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, and that case leaves StrPoint
            // unchanged.
            if (this.pointList.SelectedIndex >= 0 && this.pointList.SelectedIndex< this.pointList.Items.Count)
            {
                this.StrPoint = (string)this.pointList.SelectedItem;
            }
            Close();
        }

        private void Form_IconList_Deactivate(object sender, EventArgs e)
        {
            // Clicking elsewhere deactivates the popup, which dismisses it like a menu.
            Close();
        }

    }
}
