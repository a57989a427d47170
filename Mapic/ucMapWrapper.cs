/*
 * Wraps a ucMap child control and adds coordinate axes, one cell wide, on any chosen sides. Most
 * members forward straight to the inner map. Those that change the map's size or cell size then
 * resize this control to the map plus one cell per shown axis, move the map right or down by one
 * cell when the left or top axis is shown, and redraw. Axes are painted in OnPaint on this
 * control. For image export they are painted on a new bitmap, with the map image placed at the
 * same offset. SetAxisDisp picks the sides from a bitmask, and AxisFlag switches all axes on or
 * off.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using MapicLib;
namespace Mapic
{
    /// <summary>
    /// マップの表示・操作を行うコントロール(軸表示機能付き)
    /// </summary>
    public partial class ucMapWrapper : UserControl
    {
        /// <summary>
        /// Created in InitializeComponent, and every forwarding member reads it without a null
        /// check.
        /// </summary>
        ucMap map = null;
        /// <summary>
        /// The master switch for axes. The constructor sets it to true, but all four side flags
        /// start false, so nothing is shown until SetAxisDisp sets some of them.
        /// </summary>
        bool axisFlag = false;
        bool axisTopFlag;
        bool axisLeftFlag;
        bool axisBottomFlag = false;
        bool axisRightFlag = false;

        public byte[,] Wall
        {
            get { return map.Wall; }
            set { map.Wall = value; }
        }

        public byte[,] Floor
        {
            get { return map.Floor; }
        }

        public byte[,] Area
        {
            get { return map.Area; }
        }

        public int MapWidth
        {
            get { return map.MapWidth; }
        }

        public int MapHeight
        {
            get { return map.MapHeight; }
        }

        public Point MousePoint
        {
            get { return map.MousePoint; }
        }

        public byte AreaDrawType
        {
            get
            {
                return map.AreaDrawType;
            }
            set
            {
                map.AreaDrawType = value;
            }
        }

        public byte TrapDrawType
        {
            get
            {
                return map.TrapDrawType;
            }
            set
            {
                map.TrapDrawType = value;
            }
        }

        public int CellSize
        {
            get
            {
                return map.CellSize;
            }
            set
            {
                // The size is computed from cell counts rather than from map.Width and map.Height.
                // For example, with CellSize 16, a 20-column map and both side axes, the width is
                // 16 × (20 + 2) + 1 = 353 pixels.
                map.CellSize = value;
                int maxx = 0;
                int maxy = 0;

                if (axisFlag)
                {
                    if (axisLeftFlag)
                    {
                        maxx++;
                    }
                    if (axisRightFlag)
                    {
                        maxx++;
                    }
                    if (axisTopFlag)
                    {
                        maxy++;
                    }
                    if (axisBottomFlag)
                    {
                        maxy++;
                    }
                }
                this.Width = (map.CellSize * (map.MapWidth + maxx) + 1);
                this.Height = (map.CellSize * (map.MapHeight + maxy) + 1);

                // A shown top axis pushes the map down by one cell so the label row sits above it,
                // and a shown left axis does the same horizontally below.
                if (axisFlag && axisTopFlag)
                {
                    map.Top = map.CellSize;
                }
                else
                {
                    map.Top = 0;
                }

                if (axisFlag && axisLeftFlag)
                {
                    map.Left = map.CellSize;
                }
                else
                {
                    map.Left = 0;
                }
                // Redraws both this control, for the axes, and the inner map.
                Draw();
            }
        }

        public ucMap Map
        {
            get { return map; }
        }

        public byte DrawMode
        {
            get
            {
                return map.DrawMode;
            }
            set
            {
                map.DrawMode = value;
            }
        }

        public bool AxisFlag
        {
            get
            {
                return axisFlag;
            }
            set
            {
                // Side flags are kept when axes are switched off, so switching back on restores
                // the same sides.
                axisFlag = value;
                if (axisFlag)
                {
                    int maxx = 0;
                    int maxy = 0;
                    if (axisLeftFlag)
                    {
                        maxx++;
                    }
                    if (axisRightFlag)
                    {
                        maxx++;
                    }
                    if (axisTopFlag)
                    {
                        maxy++;
                    }
                    if (axisBottomFlag)
                    {
                        maxy++;
                    }
                    // These sizes are derived from the inner map's pixel size plus whole cells.
                    // For example, a map of 321×257 pixels with CellSize 16 and top and left axes
                    // gives 337×273.
                    this.Width = map.Width + map.CellSize * maxx;
                    this.Height = map.Height + map.CellSize * maxy;

                    if (axisFlag && axisTopFlag)
                    {
                        map.Top = map.CellSize;
                    }
                    else
                    {
                        map.Top = 0;
                    }

                    if (axisFlag && axisLeftFlag)
                    {
                        map.Left = map.CellSize;
                    }
                    else
                    {
                        map.Left = 0;
                    }
                }
                else
                {
                    // Without axes the control is exactly the map's size, and the map sits at its
                    // top-left corner.
                    this.Width = map.Width;
                    this.Height = map.Height;
                    map.Top = 0;
                    map.Left = 0;
                }
                Draw();
            }
        }

        public bool CanUndo
        {
            get { return map.CanUndo; }
        }
        public bool CanRedo
        {
            get { return map.CanRedo; }
        }

        public byte TextDrawType
        {
            get { return map.TextDrawType; }
            set { map.TextDrawType = value; }
        }

        public bool DrawGuideFlag
        {
            get { return map.DrawGuideFlag; }
            set
            {
                map.DrawGuideFlag = value;
                // Redraws only the inner map, because the guide does not affect the axes.
                map.Draw();
            }
        }

        public bool EditFlag
        {
            get { return map.EditFlag; }
            set { map.EditFlag = value; }
        }

        public IList<Point> IconList
        {
            get { return map.IconList; }
        }

        public int Origin
        {
            get { return map.Origin; }
            set
            {
                map.Origin = value;
                // Goes through Draw so that the side labels, whose numbering depends on Origin,
                // are repainted too.
                Draw();
            }
        }

        public String MapFontType
        {
            get { return map.MapFontType; }
            set { map.MapFontType = value; }
        }

        public IconList AreaIcon
        {
            get { return map.AreaIcon; }
            set { map.AreaIcon = value; }
        }

        public IconList TrapIcon
        {
            get { return map.TrapIcon; }
            set { map.TrapIcon = value; }
        }

        public DoorType MapDoorType
        {
            get { return map.MapDoorType; }
            set { map.MapDoorType = value; }
        }

        public bool AreaErase
        {
            get { return map.AreaErase; }
            set { map.AreaErase = value; }
        }

        public bool IconErase
        {
            get { return map.IconErase; }
            set { map.IconErase = value; }
        }

        public bool WallErase
        {
            get { return map.WallErase; }
            set { map.WallErase = value; }
        }

        public ucMapWrapper()
        {
            InitializeComponent();
            // Painting is done entirely in OnPaint with double buffering, which suits the axis
            // labels drawn there.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            // The side flags are still false here, so enabling the master switch alone shows no
            // axis strips.
            axisFlag = true;
        }

        public void SetMap(int x, int y)
        {
            // After the inner map is rebuilt, the same sizing and offset steps as ResizeMap
            // follow, then a full redraw.
            map.SetMap(x, y);
            if (axisFlag)
            {
                int maxx = 0;
                int maxy = 0;
                if (axisLeftFlag)
                {
                    maxx++;
                }
                if (axisRightFlag)
                {
                    maxx++;
                }
                if (axisTopFlag)
                {
                    maxy++;
                }
                if (axisBottomFlag)
                {
                    maxy++;
                }
                // With axes on, the control grows by one cell per shown side, on top of the map's
                // own pixel size.
                this.Width = map.Width + map.CellSize * maxx;
                this.Height = map.Height + map.CellSize * maxy;

                if (axisFlag && axisTopFlag)
                {
                    map.Top = map.CellSize;
                }
                else
                {
                    map.Top = 0;
                }

                if (axisFlag && axisLeftFlag)
                {
                    map.Left = map.CellSize;
                }
                else
                {
                    map.Left = 0;
                }
            }
            else
            {
                this.Width = map.Width;
                this.Height = map.Height;
                map.Top = 0;
                map.Left = 0;
            }

            Draw();
        }

        /// <summary>
        /// 指定されたマップ表示情報を元に再描画する。
        /// </summary>
        public void Draw()
        {
            if (axisFlag)
            {
                // Invalidating triggers OnPaint to repaint the axes. The inner map redraws itself
                // on the next line either way.
                this.Invalidate();
            }
            map.Draw();
        }

        /// <summary>
        /// マップのイメージを保存する。
        /// </summary>
        public void SaveBitmap(string filename)
        {
            try
            {
                if (axisFlag)
                {
                    Bitmap tmpbmp = map.GetMapBitmap();
                    // The composite is the size of this control. Axes are drawn first, then the
                    // map image is drawn over them at the same cell offset the child control uses.
                    Bitmap cmap = new Bitmap(this.Width, this.Height);
                    Graphics g = Graphics.FromImage(cmap);

                    drawAxis(g);

                    int cxstart = 0;
                    int cystart = 0;
                    if (axisLeftFlag)
                    {
                        cxstart = map.CellSize;
                    }
                    if (axisTopFlag)
                    {
                        cystart = map.CellSize;
                    }
                    g.DrawImage(tmpbmp, cxstart, cystart);

                    // The extension is the text after the last dot, in lower case. "png" saves PNG
                    // and anything else saves BMP. A name with no dot gives LastIndexOf -1, so the
                    // whole name is taken as the extension and the file is saved as BMP.
                    string extension = filename.Substring(filename.LastIndexOf('.') + 1).ToLower();
                    switch (extension)
                    {
                        case "png":
                            cmap.Save(filename, ImageFormat.Png);
                            break;
                        case "bmp":
                        default:
                            cmap.Save(filename, ImageFormat.Bmp);
                            break;
                    }
                    g.Dispose();
                    tmpbmp.Dispose();
                    cmap.Dispose();
                }
                else
                {
                    // Without axes the inner map writes its own image.
                    map.SaveBitmap(filename);
                }
            }
            catch
            {
                // Exceptions are rethrown unchanged to the caller.
                throw;
            }
        }

        /// <summary>
        /// マップのBitmapデータを取得する。
        /// </summary>
        /// <returns>Bitmapデータ</returns>
        public Bitmap GetMapBitmap()
        {
            try
            {
                if (axisFlag)
                {
                    Bitmap tmpbmp = map.GetMapBitmap();
                    // Built in the same way as in SaveBitmap.
                    Bitmap cmap = new Bitmap(this.Width, this.Height);
                    Graphics g = Graphics.FromImage(cmap);

                    drawAxis(g);
                    int cxstart = 0;
                    int cystart = 0;
                    if (axisLeftFlag)
                    {
                        cxstart = map.CellSize;
                    }
                    if (axisTopFlag)
                    {
                        cystart = map.CellSize;
                    }
                    g.DrawImage(tmpbmp, cxstart, cystart);

                    g.Dispose();
                    tmpbmp.Dispose();
                    // The caller owns the returned bitmap and must dispose it. The intermediate
                    // map image and Graphics are disposed here.
                    return cmap;
                }
                else
                {
                    // Without axes, the inner map's own bitmap is returned.
                    return map.GetMapBitmap();
                }
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// マップをクリアする。
        /// </summary>
        public void Clear()
        {
            map.Clear();
        }

        /// <summary>
        /// バイナリデータを取得する。
        /// </summary>
        /// <returns>マップデータ</returns>
        /// <remarks>保存データバイナリ形式
        /// 1バイト目：横幅として1～64（0x01～0x40）, 16進数
        /// 2バイト目：縦幅として1～64（0x40～16）
        /// 3, 4バイト目：予備
        /// 5バイト目以降：幅×高さ×3バイトの配列
        /// 　内部にフォーマットが異なる文字列が入っているが未実装
        /// </remarks>
        public byte[] GetDataBinary()
        {
            try
            {
                // Passes the inner map's encoding through. Any exception reaches the caller
                // unchanged.
                return map.GetDataBinary();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// バイナリデータを設定する。
        /// </summary>
        /// <param name="data">マップデータ</param>
        public bool SetDataBinary(byte[] data)
        {
            try
            {
                // The result and any exception come straight from the inner map.
                return map.SetDataBinary(data);
            }
            catch
            {
                throw;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            if (axisFlag)
            {
                // Only the axis strips are painted here. The map area is covered by the child
                // control.
                drawAxis(g);
            }
        }

        /// <summary>
        /// Paints white strips on each shown side, then black labels. It works the same on the
        /// screen Graphics and on an export bitmap. Label font size is half a cell, and the text is
        /// shifted CellSize/8 right and CellSize/4 down inside its cell.
        /// </summary>
        private void drawAxis(Graphics g)
        {
            SolidBrush whitebrush = new SolidBrush(Color.White);
            SolidBrush blackbrush = new SolidBrush(Color.Black);
            Font axisfont = new Font("MS Gothic", map.CellSize / 2, FontStyle.Regular);
            if (axisLeftFlag)
            {
                g.FillRectangle(whitebrush, 0, 0, map.CellSize, this.Height);
            }
            if (axisRightFlag)
            {
                if (axisLeftFlag)
                {
                    // With a left axis the right strip begins after the map plus one cell plus one
                    // pixel. Without one it begins right at the map's edge.
                    g.FillRectangle(whitebrush, map.Width + map.CellSize + 1, 0, map.CellSize, this.Height);
                }
                else
                {
                    g.FillRectangle(whitebrush, map.Width, 0, map.CellSize, this.Height);
                }
            }
            if (axisTopFlag)
            {
                g.FillRectangle(whitebrush, 0, 0, this.Width, map.CellSize);
            }
            if (axisBottomFlag)
            {
                if (axisTopFlag)
                {
                    // With a top axis the bottom strip begins one cell lower.
                    g.FillRectangle(whitebrush, 0, map.CellSize * (map.MapHeight + 1) + 1, this.Width, map.CellSize);
                }
                else
                {
                    g.FillRectangle(whitebrush, 0, map.CellSize * map.MapHeight + 1, this.Width, map.CellSize);
                }
            }

            // Columns are numbered from 0 to MapWidth − 1, right-aligned to two characters by
            // "{0,2}". For example, with CellSize 16 and a left axis, column 3's label sits at x =
            // 16 × 4 + 2 = 66 and y = 4.
            for (int i = 0; i < map.MapWidth; i++)
            {
                String str = String.Format("{0,2}", i);
                if (axisTopFlag)
                {
                    if (axisLeftFlag)
                    {
                        g.DrawString(str, axisfont, blackbrush, map.CellSize * (i + 1) + map.CellSize / 8, map.CellSize / 4);
                    }
                    else
                    {
                        g.DrawString(str, axisfont, blackbrush, map.CellSize * i + map.CellSize / 8, map.CellSize / 4);
                    }
                }
                // The bottom row of labels goes below the last map row, one cell lower again when
                // a top axis is shown.
                if (axisBottomFlag)
                {
                    if (axisTopFlag)
                    {
                        if (axisLeftFlag)
                        {
                            g.DrawString(str, axisfont, blackbrush, map.CellSize * (i + 1) + map.CellSize / 8, map.CellSize * (map.MapHeight + 1) + map.CellSize / 4);
                        }
                        else
                        {
                            g.DrawString(str, axisfont, blackbrush, map.CellSize * i + map.CellSize / 8, map.CellSize * (map.MapHeight + 1) + map.CellSize / 4);
                        }
                    }
                    else
                    {
                        if (axisLeftFlag)
                        {
                            g.DrawString(str, axisfont, blackbrush, map.CellSize * (i + 1) + map.CellSize / 8, map.CellSize * map.MapHeight + map.CellSize / 4);
                        }
                        else
                        {
                            g.DrawString(str, axisfont, blackbrush, map.CellSize * i + map.CellSize / 8, map.CellSize * map.MapHeight + map.CellSize / 4);
                        }
                    }
                }
            }
            // Row label text counts up with i for Origin 0 and for any value other than 1. For
            // Origin 1 it counts down from MapHeight − 1.
            for (int i = 0; i < map.MapHeight; i++)
            {
                string str;
                switch (map.Origin)
                {
                    case 1:
                        // For example, with MapHeight 10, i = 0 gives "9".
                        str = String.Format("{0,2}", (map.MapHeight - 1 - i));
                        break;
                    case 0:
                    default:
                        str = String.Format("{0,2}", i);
                        break;
                }
                if (axisLeftFlag)
                {
                    if (axisTopFlag)
                    {
                        // Label i is placed at map row MapHeight − 1 − i, so i = 0 lands on the
                        // bottom row. With MapHeight 10, the bottom row reads 0 under Origin 0 and
                        // 9 under Origin 1, so Origin 1 puts 0 at the top.
                        g.DrawString(str, axisfont, blackbrush, map.CellSize / 8, map.CellSize * (map.MapHeight - i) + map.CellSize / 4);
                    }
                    else
                    {
                        g.DrawString(str, axisfont, blackbrush, map.CellSize / 8, map.CellSize * (map.MapHeight - (i + 1)) + map.CellSize / 4);
                    }
                }
                if (axisRightFlag)
                {
                    if (axisLeftFlag)
                    {
                        if (axisTopFlag)
                        {
                            // Map is the public property returning the same inner map as the
                            // field.
                            g.DrawString(str, axisfont, blackbrush, map.CellSize * (Map.MapWidth + 1) + map.CellSize / 8, map.CellSize * (map.MapHeight - i) + map.CellSize / 4);
                        }
                        else
                        {
                            g.DrawString(str, axisfont, blackbrush, map.CellSize * (Map.MapWidth + 1) + map.CellSize / 8, map.CellSize * (map.MapHeight - (i + 1)) + map.CellSize / 4);
                        }
                    }
                    else
                    {
                        if (axisTopFlag)
                        {
                            g.DrawString(str, axisfont, blackbrush, map.CellSize * Map.MapWidth + map.CellSize / 8, map.CellSize * (map.MapHeight - i) + map.CellSize / 4);
                        }
                        else
                        {
                            g.DrawString(str, axisfont, blackbrush, map.CellSize * Map.MapWidth + map.CellSize / 8, map.CellSize * (map.MapHeight - (i + 1)) + map.CellSize / 4);
                        }
                    }
                }
            }
            // The font and brushes are created on each call and disposed here at the end of it.
            axisfont.Dispose();
            whitebrush.Dispose();
            blackbrush.Dispose();
        }

        /// <summary>
        /// 直前のマップ変更操作を取り消す。
        /// </summary>
        public void Undo()
        {
            map.Undo();
        }

        /// <summary>
        /// 最近行われた直前のマップの取り消し操作を再実行する。
        /// </summary>
        public void Redo()
        {
            map.Redo();
        }

        /// <summary>
        /// マップを指定された量だけシフトする。
        /// </summary>
        /// <param name="x">x軸方向のシフト量</param>
        /// <param name="y">y軸方向のシフト量</param>
        public void Shift(int x, int y)
        {
            // Only the inner map is shifted. The size is unchanged, so no resizing happens here.
            map.Shift(x, y);
        }

        /// <summary>
        /// マップのサイズを変更する。
        /// </summary>
        /// <param name="x">幅</param>
        /// <param name="y">高さ</param>
        public void ResizeMap(int x, int y)
        {
            // After the inner map changes size, this control is re-fitted and redrawn so the axes
            // follow the new dimensions.
            map.ResizeMap(x, y);
            if (axisFlag)
            {
                int maxx = 0;
                int maxy = 0;
                if (axisLeftFlag)
                {
                    maxx++;
                }
                if (axisRightFlag)
                {
                    maxx++;
                }
                if (axisTopFlag)
                {
                    maxy++;
                }
                if (axisBottomFlag)
                {
                    maxy++;
                }
                this.Width = map.Width + map.CellSize * maxx;
                this.Height = map.Height + map.CellSize * maxy;

                if (axisFlag && axisTopFlag)
                {
                    map.Top = map.CellSize;
                }
                else
                {
                    map.Top = 0;
                }

                if (axisFlag && axisLeftFlag)
                {
                    map.Left = map.CellSize;
                }
                else
                {
                    map.Left = 0;
                }
            }
            else
            {
                this.Width = map.Width;
                this.Height = map.Height;
                map.Top = 0;
                map.Left = 0;
            }

            Draw();
        }

        /// <summary>
        /// マップデータを取得する。
        /// </summary>
        /// <returns>マップデータ</returns>
        public MapData GetMapData()
        {
            return map.GetMapData();
        }

        /// <summary>
        /// マップデータを設定する。
        /// </summary>
        /// <param name="mdata">マップデータ</param>
        public void SetMapData(MapData mdata)
        {
            // When axes are hidden the control takes the map's size, and the map offsets are reset
            // to 0.
            map.SetMapData(mdata);
            if (axisFlag)
            {
                int maxx = 0;
                int maxy = 0;
                if (axisLeftFlag)
                {
                    maxx++;
                }
                if (axisRightFlag)
                {
                    maxx++;
                }
                if (axisTopFlag)
                {
                    maxy++;
                }
                if (axisBottomFlag)
                {
                    maxy++;
                }
                this.Width = map.Width + map.CellSize * maxx;
                this.Height = map.Height + map.CellSize * maxy;
            }
            else
            {
                this.Width = map.Width;
                this.Height = map.Height;
            }
            if (axisFlag && axisTopFlag)
            {
                map.Top = map.CellSize;
            }
            else
            {
                map.Top = 0;
            }

            if (axisFlag && axisLeftFlag)
            {
                map.Left = map.CellSize;
            }
            else
            {
                map.Left = 0;
            }
            Draw();
        }

        public void SetAxisDisp(int axisDisp)
        {
            // Each side flag is true only when its MapAxisDisp bit is set in the mask.
            axisTopFlag = (((axisDisp & (int)MapAxisDisp.MAD_TOP) == (int)MapAxisDisp.MAD_TOP) ? true : false);
            axisRightFlag = (((axisDisp & (int)MapAxisDisp.MAD_RIGHT) == (int)MapAxisDisp.MAD_RIGHT) ? true : false);
            axisBottomFlag = (((axisDisp & (int)MapAxisDisp.MAD_BOTTOM) == (int)MapAxisDisp.MAD_BOTTOM) ? true : false);
            axisLeftFlag = (((axisDisp & (int)MapAxisDisp.MAD_LEFT) == (int)MapAxisDisp.MAD_LEFT) ? true : false);
            int maxh = 0;
            int maxv = 0;

            // The flags are stored even while axes are switched off, but then they add no cells to
            // the size.
            if (axisFlag)
            {
                if (axisLeftFlag)
                {
                    maxh++;
                }
                if (axisRightFlag)
                {
                    maxh++;
                }
                if (axisTopFlag)
                {
                    maxv++;
                }
                if (axisBottomFlag)
                {
                    maxv++;
                }
            }
            // Sized from cell counts, as in the CellSize setter. For example, with CellSize 16, a
            // 20×15 map and top and left axes, the control is 337×257.
            this.Width = (map.CellSize * (map.MapWidth + maxh) + 1);
            this.Height = (map.CellSize * (map.MapHeight + maxv) + 1);

            if (axisFlag && axisTopFlag)
            {
                map.Top = map.CellSize;
            }
            else
            {
                map.Top = 0;
            }

            if (axisFlag && axisLeftFlag)
            {
                map.Left = map.CellSize;
            }
            else
            {
                map.Left = 0;
            }
            // Redraws so the newly chosen strips and labels appear.
            Draw();
        }
    }
}
