/*
 * Shows a tool window in which a 3D view control walks through the editor's current map from the
 * keyboard. The owning editor form must be assigned through ParentMapForm before the window is
 * activated, because each activation fetches a fresh map from it and redraws the view. Letter keys
 * arrive through KeyDown and arrow keys through ProcessCmdKey. Both routes call the same view
 * methods with the shared IgnoreWall setting.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using MapicLib;


namespace Mapic
{
    public partial class mapPreview : Form
    {
        /// <summary>
        /// The editor form that supplies the map; it is read on every activation and in
        /// InitMapPreview.
        /// </summary>
        private Form1 parent;
        /// <summary>
        /// Passed to every movement call of the view.
        /// </summary>
        bool ignoreWallFlag = false;
        int map_width;
        int map_height;

        #region "プロパティ"

        public Form1 ParentMapForm
        {
            set { this.parent = value;}
        }

        public bool IgnoreWall {
            set { this.ignoreWallFlag = value;}
        }

        /// <summary>
        /// Also records the map size, so the value must not be null.
        /// </summary>
        public MapData Map {
            set {
                this.view.MapData = value;
                this.map_height = value.Height;
                this.map_width = value.Width;
            }
        }

        public int X {
            get { return this.view.X; }
            set { this.view.X = value; }
        }

        public int Y {
            get { return this.view.Y; }
            set { this.view.Y = value; }
        }

        public int Origin {
            get { return this.view.Origin; }
            set { 
                this.view.Origin = value;
                this.Invalidate();
            }
        }
        #endregion
        #region "コンポーネント設計"

        // System.ComponentModel.IContainer を必要とします。
        private IContainer components = null;

        public mapPreview()
        {
            InitializeComponent();
            // Turns on user painting through an off-screen buffer, all done in the paint message.
            this.SetStyle( ControlStyles.UserPaint |
                       ControlStyles.AllPaintingInWmPaint |
                       ControlStyles.OptimizedDoubleBuffer,true);

            this.ignoreWallFlag = false;
        }

        private void mapPreview_Load(object sender, EventArgs e)
        {
            this.view.Top = 0;
            this.view.Left = 0;
            // Stretches the view over the whole client area, replacing the designer's 12-pixel
            // offset.
            this.view.Size = this.ClientSize;
        }

        private void mapPreview_Activated(object sender, EventArgs e)
        {
            MapData tmp;
            // The map is fetched again on each activation, so edits made in the editor since the
            // last visit appear.
            tmp = this.parent.Map.GetMapData();

            this.view.MapData = tmp;

            this.map_width = tmp.Width;
            this.map_height = tmp.Height;
            this.view.Invalidate();
        }

        private void mapPreview_KeyDown(object sender, KeyEventArgs e)
        {
            // W moves forward. D, S and A turn with codes 1, 2 and 3, or with Shift call MoveMap
            // with the same codes.
            if (e.KeyCode == Keys.W) {
                view.MoveForward(ignoreWallFlag);
            } 
            if (e.KeyCode == Keys.D) {
                if (e.Shift) {
                    view.MoveMap(1, ignoreWallFlag);
                }
                else {
                    view.TurnDirection(1);
                }
            } 
            if (e.KeyCode == Keys.S) {
                if (e.Shift) {
                    view.MoveMap(2, ignoreWallFlag);
                }
                else {
                    view.TurnDirection(2);
                }
            } 
            if (e.KeyCode == Keys.A) {
                if (e.Shift) {
                    view.MoveMap(3, ignoreWallFlag);
                }
                else {
                    view.TurnDirection(3);
                }
            } 
        }

        private void mapPreview_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            // Echoes every key seen before KeyDown to the console.
            Console.WriteLine(e.KeyCode);
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Arrow keys are handled here because the form otherwise uses them for focus
            // navigation before KeyDown sees them. The codes mirror the letter keys, with Up
            // acting like W. The base call still runs, so the key continues through normal
            // processing.
            if( msg.Msg == 0x100 || msg.Msg == 0x104) {
                switch (keyData & Keys.KeyCode) {
                    case Keys.Down:
                        if ((Keys.Shift & keyData) == Keys.Shift) {
                            view.MoveMap(2, this.ignoreWallFlag);
                        }
                        else {
                            view.TurnDirection(2);
                        }
                        break;
                    case Keys.Up:
                        view.MoveForward(ignoreWallFlag);
                        break;
                    case Keys.Right:
                        if ((Keys.Shift & keyData) == Keys.Shift) {
                            view.MoveMap(1, this.ignoreWallFlag);
                        }
                        else {
                            view.TurnDirection(1);
                        }
                        break;
                    case Keys.Left:
                        if ((Keys.Shift & keyData) == Keys.Shift) {
                            view.MoveMap(3, this.ignoreWallFlag);
                        }
                        else {
                            view.TurnDirection(3);
                        }
                        break;
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        #endregion

        /// <summary>
        /// Refreshes the map and returns the view position to 0, 0; ParentMapForm must be set
        /// first.
        /// </summary>
        public void InitMapPreview()
        {
            MapData tmp;
            tmp = this.parent.Map.GetMapData();

            this.view.MapData = tmp;

            this.map_height = tmp.Height;
            this.map_width = tmp.Width;

            this.view.X = 0;
            this.view.Y = 0;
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
