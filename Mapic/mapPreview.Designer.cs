using MapicLib;
using System;
using System.Windows.Forms;

namespace Mapic
{
    public partial class mapPreview
    {
        #region "追加コンポーネント"
        private uc3DView view;
        #endregion

        private void InitializeComponent()
        {
            this.view = new Mapic.uc3DView();
            this.SuspendLayout();
            // 
            // view
            // 
            this.view.BackColor = System.Drawing.Color.Black;
            this.view.Location = new System.Drawing.Point(12, 12);
            this.view.Name = "view";
            this.view.Size = new System.Drawing.Size(268, 249);
            this.view.TabIndex = 0;
            // 
            // mapPreview
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.ClientSize = new System.Drawing.Size(292, 273);
            this.Controls.Add(this.view);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "mapPreview";
            this.Text = "プレビュー";
            this.Load += new System.EventHandler(this.mapPreview_Load);
            this.Activated += new System.EventHandler(this.mapPreview_Activated);
            this.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.mapPreview_PreviewKeyDown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.mapPreview_KeyDown);
            this.ResumeLayout(false);

        }
    }
}
