/*
 * Closes on Enter in the PIN box or on the button, and copies the box text into PIN while closing.
 * PIN therefore holds what was typed however the dialog was closed, including through the window's
 * close box.
 */
using System;
using System.Windows.Forms;

namespace Mapic
{
    public partial class OAuthPINDialog : Form
    {
        public string PIN;

        public OAuthPINDialog()
        {
            InitializeComponent();
        }

        private void pinCode_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                Close();
            }
        }

        private void inputPIN_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void OAuthPINDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            PIN = pinCode.Text;
        }
    }
}
