/*
 * Edits the text of a Memo in a multiline text box. The box text is copied back into the memo,
 * with EditFlag set, whenever the two differ, on Leave, on closing and through SaveMemo. A user
 * close only hides the form, so the same instance can be shown again. Ctrl+A selects all text, and
 * Ctrl+Space opens an icon list dialog next to the caret and inserts its StrPoint at the
 * selection. Memo must be assigned before the form loads, because Load and the other handlers read
 * memo without a null check.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace Mapic
{
    public partial class Form_Memo : Form
    {
        Memo memo;
        public Memo Memo
        {
            get { return memo; }
            set
            {
                memo = value;
                // Assigning a memo also fills the text box at once, so value must not be null.
                txtMemo.Text = value.Text;
            }
        }

        float fontSize;
        public float FontSize
        {
            get
            {
                return fontSize;
            }
            set
            {
                fontSize = value;
                // Each assignment builds a new font of this size for the text box. The same size
                // is handed to the icon list dialog opened by Ctrl+Space.
                txtMemo.Font = new Font("MS UI Gothic", fontSize);
            }
        }

        public Form1 parent = null;
        /// <summary>
        /// Stays null until the owner assigns it. While it is null or empty, Ctrl+Space is consumed
        /// but opens nothing.
        /// </summary>
        public List<Point> IconList = null;

        public Form_Memo()
        {
            InitializeComponent();
        }

        private void Form_Memo_Load(object sender, EventArgs e)
        {
            txtMemo.Text = memo.Text;
        }

        private void Form_Memo_Leave(object sender, EventArgs e)
        {
            // Only a real difference marks the memo as edited. Leaving without typing keeps
            // EditFlag as it was.
            if (memo.Text != txtMemo.Text)
            {
                memo.Text = txtMemo.Text;
                memo.EditFlag = true;
            }
        }

        private void Form_Memo_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (memo.Text != txtMemo.Text)
            {
                memo.Text = txtMemo.Text;
                memo.EditFlag = true;
            }
            // The text is saved for every close reason, but only a user close is cancelled and
            // turned into hiding. Other reasons, such as the application exiting, let the form
            // really close.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                this.Visible = false;
            }
        }

        private void Form_Memo_Activated(object sender, EventArgs e)
        {
            // An empty box is refilled from the memo when the form is activated. A box that still
            // holds text keeps it, even if the memo's text differs.
            if (txtMemo.Text.Equals(""))
            {
                txtMemo.Text = memo.Text;
            }
        }

        /// <summary>
        /// メモを保存する。
        /// </summary>
        public void SaveMemo()
        {
            if (memo.Text != txtMemo.Text)
            {
                memo.Text = txtMemo.Text;
                memo.EditFlag = true;
            }
        }

        /// <summary>
        /// メモをクリアする。
        /// </summary>
        public void Clear()
        {
            // Both sides are emptied together, so the next comparison finds no difference and
            // EditFlag is not set by this call.
            memo.Text = "";
            txtMemo.Text = "";
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            switch (keyData)
            {
                // Returning true stops the key from reaching the text box.
                case Keys.A | Keys.Control:
                {
                    if (this.ActiveControl is TextBox)
                    {
                        TextBox cont = (TextBox)this.ActiveControl;
                        cont.SelectionStart = 0;
                        cont.SelectionLength = cont.Text.Length;
                        return (true);
                    }
                    break;
                }
                case Keys.Space | Keys.Control:
                {
                    if (this.ActiveControl is TextBox)
                    {
                        if (IconList != null && IconList.Count > 0)
                        {
                            TextBox cont = (TextBox)this.ActiveControl;
                            Form_IconList icf = new Form_IconList();
                            icf.StartPosition = FormStartPosition.Manual;
                            icf.IconList = IconList;
                            // Uses the position of the character just before the selection start,
                            // clamped to 0 so a caret at the very start gives index 0, not -1.
                            // txtMemo sits at 0,0 of the form, so converting through the form
                            // gives the caret's screen point. The dialog opens 8 pixels to its
                            // right.
                            Point screenp = this.PointToScreen(cont.GetPositionFromCharIndex(System.Math.Max(0, cont.SelectionStart - 1)));
                            icf.Left = screenp.X + 8;
                            icf.Top = screenp.Y;
                            icf.FontSize = fontSize;
                            icf.ShowDialog();
                            // Whatever StrPoint holds after the modal dialog closes replaces the
                            // current selection.
                            cont.SelectedText = icf.StrPoint;

                            icf.Dispose();
                        }
                        // Returns true even when no list was shown, so Ctrl+Space never reaches
                        // the text box.
                        return (true);
                    }
                    break;
                }
            }
            return (base.ProcessCmdKey(ref msg, keyData));
        }
    }
}
