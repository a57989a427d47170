/*
 * Shows and edits one map as a top-down grid of cells. Each cell has an area value drawn as an
 * icon, a floor value drawn as a trap icon or a letter, and a wall byte: bit d marks a wall and
 * bit 4+d a door on side d (0 up, 1 right, 2 down, 3 left). The owner sets the public drawing
 * fields, then left clicks change the MapData according to DrawMode. A snapshot taken before the
 * change is compared with the data after it, and only a real change is pushed as an undo step,
 * flagged in EditFlag and repainted. setEdge writes each edge into both cells that share it, and
 * drawSide draws an edge marked in one cell only as one-way. MousePoint and IconList report shown
 * coordinates, which count rows from the bottom unless Origin is 1; most public methods expect
 * SetMap or SetMapData to have been called first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;

namespace Mapic
{
    /// <summary>
    /// マップの表示・操作を行うコントロール
    /// </summary>
    public class ucMap : UserControl
    {
        private MapData mapData = null;
        /// <summary>
        /// Pixels per cell; the control is resized to cellSize * cells + 1 so the closing grid line
        /// fits.
        /// </summary>
        private int cellSize = 16;
        private Point mousePoint = new Point();

        public byte AreaDrawType;
        public byte TrapDrawType;
        public byte TextDrawType;
        /// <summary>
        /// One of the Form1 mode constants; a mode not handled in OnMouseDown goes to setEdge,
        /// which acts only in the wall, door and one-way modes.
        /// </summary>
        public byte DrawMode = Form1.Wall;
        public bool DrawGuideFlag = true;
        /// <summary>
        /// Set to true by each change made through this control; nothing in this class sets it back
        /// to false.
        /// </summary>
        public bool EditFlag = false;
        public bool CoordinateFlag = false;
        /// <summary>
        /// 1 shows array rows as they are; any other value shows array row 0 as MapHeight-1.
        /// </summary>
        public int Origin = 0;
        public string MapFontType = "Courier New";
        /// <summary>
        /// drawIcon disposes each bitmap it gets from these lists after drawing it once, so the
        /// indexers must return a bitmap the caller may dispose.
        /// </summary>
        public IconList AreaIcon;
        public IconList TrapIcon;
        public DoorType MapDoorType = DoorType.BlockDoor;
        /// <summary>
        /// These three flags choose what the Erase mode clears, in any combination.
        /// </summary>
        public bool AreaErase;
        public bool IconErase;
        public bool WallErase;

        /// <summary>
        /// 壁データ。設定すると壁を置き換え、Undo履歴に積む
        /// </summary>
        public byte[,] Wall
        {
            get { return mapData == null ? null : mapData.Wall; }
            // Replaces the whole wall array and records the result as one undo step; a null map or
            // a null value is ignored.
            set
            {
                if (mapData == null || value == null) {
                    return;
                }
                mapData.Wall = value;
                mapData.PushUndoStack();
                EditFlag = true;
                Draw();
            }
        }

        public byte[,] Floor
        {
            get { return mapData == null ? null : mapData.Floor; }
        }

        public byte[,] Area
        {
            get { return mapData == null ? null : mapData.Area; }
        }

        public int MapWidth
        {
            get { return mapData == null ? 0 : mapData.Width; }
        }

        public int MapHeight
        {
            get { return mapData == null ? 0 : mapData.Height; }
        }

        /// <summary>
        /// マウスの下のマス（表示座標）
        /// </summary>
        public Point MousePoint
        {
            get { return mousePoint; }
        }

        public int CellSize
        {
            get { return cellSize; }
            set
            {
                cellSize = value;
                adjustSize();
                Draw();
            }
        }

        public bool CanUndo
        {
            get { return mapData != null && mapData.CanUndo; }
        }

        public bool CanRedo
        {
            get { return mapData != null && mapData.CanRedo; }
        }

        /// <summary>
        /// 床に何かが置かれたマスの一覧（表示座標）
        /// </summary>
        public IList<Point> IconList
        {
            get
            {
                // Scans each array row from the top and each column from the left, so with Origin
                // 0 the list comes out in falling shown Y.
                List<Point> list = new List<Point>();
                for (int y = 0; y < MapHeight; y++) {
                    for (int x = 0; x < MapWidth; x++) {
                        if (mapData.Floor[x, y] != 0) {
                            list.Add(toShown(x, y));
                        }
                    }
                }
                return list;
            }
        }

        public ucMap()
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            this.BackColor = Color.White;
        }

        public void SetMap(int x, int y)
        {
            // Replaces the current MapData object with a new one of the given size.
            mapData = new MapData();
            mapData.SetMap(x, y);
            adjustSize();
            Draw();
        }

        public void Draw()
        {
            // Draw only invalidates the control; nothing is painted while no map is set.
            if (mapData != null) {
                this.Invalidate();
            }
        }

        public Bitmap GetMapBitmap()
        {
            Bitmap bmp = new Bitmap(this.Width, this.Height);
            using (Graphics g = Graphics.FromImage(bmp)) {
                // Sized like the control, so the image covers the grid plus one pixel; false
                // leaves out the position arrow.
                paintMap(g, false);
            }
            return bmp;
        }

        public void SaveBitmap(string filename)
        {
            using (Bitmap bmp = GetMapBitmap()) {
                // Only a .png ending (in any case) selects PNG; every other name is saved as BMP,
                // whatever its extension.
                bmp.Save(filename, filename.ToLower().EndsWith(".png") ? ImageFormat.Png : ImageFormat.Bmp);
            }
        }

        public void Clear()
        {
            mapData.Clear();
            Draw();
        }

        public byte[] GetDataBinary()
        {
            return mapData.GetDataBinary();
        }

        public bool SetDataBinary(byte[] data)
        {
            // The view is redrawn whether or not loading succeeded; the result comes straight from
            // MapData.
            bool ret = mapData.SetDataBinary(data);
            Draw();
            return ret;
        }

        public void Undo()
        {
            mapData.Undo();
            Draw();
        }

        public void Redo()
        {
            mapData.Redo();
            Draw();
        }

        public void Shift(int x, int y)
        {
            mapData.Shift(x, y);
            EditFlag = true;
            Draw();
        }

        public void ResizeMap(int x, int y)
        {
            // The control size is recomputed afterwards because the cell count has changed.
            mapData.ResizeMap(x, y, Origin);
            EditFlag = true;
            adjustSize();
            Draw();
        }

        public MapData GetMapData()
        {
            return mapData;
        }

        public void SetMapData(MapData mdata)
        {
            mapData = mdata;
            adjustSize();
            Draw();
        }

        private void adjustSize()
        {
            // Example: 20 cells of 16 px give 321 px, leaving room for the closing line at 320.
            this.Width = cellSize * MapWidth + 1;
            this.Height = cellSize * MapHeight + 1;
        }

        /// <summary>
        /// 配列の座標を表示座標に変換する（Origin 0 は下から数える）
        /// </summary>
        private Point toShown(int x, int y)
        {
            // Example: with MapHeight 10 and Origin 0, array row 0, drawn at the top, is shown as
            // row 9.
            return new Point(x, Origin == 1 ? y : MapHeight - 1 - y);
        }

        /// <summary>
        /// Mono の Refresh は孫コントロールを再描画しないので、親の再描画に合わせて描き直す
        /// （Form_Controller は Owner.Refresh() で矢印を描かせる）
        /// </summary>
        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            if (Parent != null) {
                Parent.Invalidated += (sender, args) => Draw();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            paintMap(e.Graphics, true);
        }

        /// <summary>
        /// Drawing order is grid, cell contents, edges, then the arrow, so walls sit on top of
        /// icons and letters.
        /// </summary>
        private void paintMap(Graphics g, bool arrow)
        {
            g.Clear(Color.White);
            if (mapData == null) {
                return;
            }
            int cs = cellSize;
            if (DrawGuideFlag) {
                using (Pen guide = new Pen(Color.LightGray)) {
                    for (int x = 0; x <= MapWidth; x++) {
                        g.DrawLine(guide, x * cs, 0, x * cs, MapHeight * cs);
                    }
                    for (int y = 0; y <= MapHeight; y++) {
                        g.DrawLine(guide, 0, y * cs, MapWidth * cs, y * cs);
                    }
                }
            }
            // The font is 70% of a cell in pixels, so letters fit at any cell size.
            using (Font font = new Font(MapFontType, cs * 0.7f, FontStyle.Bold, GraphicsUnit.Pixel))
            using (Pen pen = new Pen(Color.Black, 2)) {
                for (int x = 0; x < MapWidth; x++) {
                    for (int y = 0; y < MapHeight; y++) {
                        drawCell(g, font, x, y);
                    }
                }
                // Edges are drawn in a second pass so that no later cell's icon covers a wall;
                // each shared edge is visited from both of its cells.
                for (int x = 0; x < MapWidth; x++) {
                    for (int y = 0; y < MapHeight; y++) {
                        for (int d = 0; d < 4; d++) {
                            drawSide(g, pen, x, y, d);
                        }
                    }
                }
            }
            // ArrowX and ArrowY are array cells; ArrowDirection 0 to 3 rotates the arrow image by
            // 0, 90, 180 or 270 degrees clockwise.
            if (arrow && mapData.DrawArrowFlag) {
                using (Bitmap img = Properties.Resources.arrow16x16) {
                    RotateFlipType[] rot = { RotateFlipType.RotateNoneFlipNone, RotateFlipType.Rotate90FlipNone, RotateFlipType.Rotate180FlipNone, RotateFlipType.Rotate270FlipNone };
                    img.RotateFlip(rot[mapData.ArrowDirection]);
                    g.DrawImage(img, mapData.ArrowX * cs, mapData.ArrowY * cs, cs, cs);
                }
            }
        }

        private void drawCell(Graphics g, Font font, int x, int y)
        {
            int cs = cellSize;
            byte area = mapData.Area[x, y];
            if (area != 0 && AreaIcon != null) {
                drawIcon(g, AreaIcon[area], x, y);
            }
            byte floor = mapData.Floor[x, y];
            // Floor 17 to 63 is a trap drawn with TrapIcon[floor-16], so trap 1 is floor 17; 65 to
            // 90 and 97 to 122 are ASCII letters drawn as text; any other non-zero value draws
            // nothing.
            if (floor > 16 && floor < 64 && TrapIcon != null) {
                drawIcon(g, TrapIcon[floor - 16], x, y);
            } else if ((floor >= 65 && floor <= 90) || (floor >= 97 && floor <= 122)) {
                StringFormat sf = new StringFormat();
                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Center;
                g.DrawString(((char)floor).ToString(), font, Brushes.SeaGreen, new RectangleF(x * cs, y * cs, cs, cs), sf);
            }
        }

        private void drawIcon(Graphics g, Bitmap icon, int x, int y)
        {
            if (icon != null) {
                // The icon is disposed right after drawing, so it cannot be reused by the caller.
                g.DrawImage(icon, x * cellSize, y * cellSize, cellSize, cellSize);
                icon.Dispose();
            }
        }

        /// <summary>
        /// 隣のマス（マップ外なら false）
        /// </summary>
        private bool neighbour(int x, int y, int d, out int nx, out int ny)
        {
            // Unlike movement in the 3D view there is no wrap-around: an edge on the map border
            // has no neighbour.
            nx = x + (d == 1 ? 1 : d == 3 ? -1 : 0);
            ny = y + (d == 2 ? 1 : d == 0 ? -1 : 0);
            return nx >= 0 && ny >= 0 && nx < MapWidth && ny < MapHeight;
        }

        /// <summary>
        /// マス(x, y)の辺dを描く。片側だけの壁は隣からこのマスへの一方通行として矢印を付ける
        /// </summary>
        private void drawSide(Graphics g, Pen pen, int x, int y, int d)
        {
            int cs = cellSize;
            int nx, ny;
            bool inside = neighbour(x, y, d, out nx, out ny);
            // d2 is the same edge as seen from the neighbour; nw and nd are false outside the map.
            int d2 = (d + 2) % 4;
            bool cw = ((mapData.Wall[x, y] >> d) & 1) == 1;
            bool cd = ((mapData.Wall[x, y] >> (4 + d)) & 1) == 1;
            bool nw = inside && ((mapData.Wall[nx, ny] >> d2) & 1) == 1;
            bool nd = inside && ((mapData.Wall[nx, ny] >> (4 + d2)) & 1) == 1;

            // A wall bit here is drawn as a line, or as the neighbour's door when the neighbour
            // marks a door (a one-way door); the one exception is a side with both bits set and an
            // empty neighbour, which goes to the door branch below.
            if (cw && (nd || !inside || nw || !cd)) {
                if (inside && nd) {
                    DrawManage.DrawDoor(g, pen, (byte)(16 << d2), nx, ny, cs, cs, MapDoorType);
                } else {
                    // 太さ2の線が左端・上端で欠けないよう、座標0は1にずらす
                    int x1 = Math.Max(1, (d == 1 ? x + 1 : x) * cs), y1 = Math.Max(1, (d == 2 ? y + 1 : y) * cs);
                    int x2 = Math.Max(1, (d == 3 ? x : x + 1) * cs), y2 = Math.Max(1, (d == 0 ? y : y + 1) * cs);
                    g.DrawLine(pen, x1, y1, x2, y2);
                }
                // A one-way edge has a wall here but none opposite, so it can be crossed only from
                // the neighbour into this cell; the arrowhead points toward this cell's centre.
                if (inside && !nw) {
                    // 隣からこのマスへ入る向きの矢じり
                    int mx = x * cs + cs / 2, my = y * cs + cs / 2;
                    // ex,ey is half a cell toward the neighbour and px,py a third of that turned
                    // sideways; e.g. cs 16 with the neighbour to the right gives a tip at
                    // centre+(2,0) and base corners at centre+(6,±2).
                    int ex = (nx - x) * cs / 2, ey = (ny - y) * cs / 2;
                    int px = ey / 3, py = ex / 3;
                    Point[] head = {
                        new Point(mx + ex / 3, my + ey / 3),
                        new Point(mx + ex * 3 / 4 + px, my + ey * 3 / 4 + py),
                        new Point(mx + ex * 3 / 4 - px, my + ey * 3 / 4 - py)
                    };
                    g.FillPolygon(Brushes.Black, head);
                }
            } else if (cd && !nw) {
                // A door marked here with no wall opposite is drawn from this cell; a matching
                // door in the neighbour draws the same edge again from there.
                DrawManage.DrawDoor(g, pen, (byte)(16 << d), x, y, cs, cs, MapDoorType);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (mapData != null && cellSize > 0) {
                // The cell is clamped into the map, so the point stays valid over the extra border
                // pixel or outside the grid.
                int x = Math.Max(0, Math.Min(MapWidth - 1, e.X / cellSize));
                int y = Math.Max(0, Math.Min(MapHeight - 1, e.Y / cellSize));
                mousePoint = toShown(x, y);
            }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button != MouseButtons.Left || mapData == null || cellSize <= 0) {
                return;
            }
            int x = Math.Max(0, Math.Min(MapWidth - 1, e.X / cellSize));
            int y = Math.Max(0, Math.Min(MapHeight - 1, e.Y / cellSize));
            // The whole map is snapshotted so that a click which changes nothing adds no undo step
            // and leaves EditFlag as it was.
            byte[] before = mapData.GetDataBinary();

            switch (DrawMode) {
                case Form1.TextMode:
                    byte t = TextDrawType;
                    byte v = mapData.Floor[x, y];
                    // With upper-case t, repeated clicks cycle: other value, then t, then its
                    // lower case (t+32), then empty; with any other t, clicks toggle between t and
                    // empty.
                    if (v == t && t >= 65 && t <= 90) {
                        mapData.Floor[x, y] = (byte)(t + 32);
                    } else if (v == t || v == t + 32) {
                        mapData.Floor[x, y] = 0;
                    } else {
                        mapData.Floor[x, y] = t;
                    }
                    break;
                case Form1.Trap:
                    // Clicking with the value already in the cell clears it; any other value is
                    // overwritten.
                    mapData.Floor[x, y] = (mapData.Floor[x, y] == TrapDrawType) ? (byte)0 : TrapDrawType;
                    break;
                case Form1.Area:
                    mapData.Area[x, y] = (mapData.Area[x, y] == AreaDrawType) ? (byte)0 : AreaDrawType;
                    break;
                case Form1.Erase:
                    // Besides this cell's byte, the facing wall and door bits in each neighbour
                    // are cleared, so no one-way half of an edge is left behind.
                    if (WallErase) {
                        mapData.Wall[x, y] = 0;
                        for (int d = 0; d < 4; d++) {
                            int nx, ny;
                            if (neighbour(x, y, d, out nx, out ny)) {
                                int d2 = (d + 2) % 4;
                                mapData.Wall[nx, ny] &= (byte)~((1 << d2) | (16 << d2));
                            }
                        }
                    }
                    if (IconErase) {
                        mapData.Floor[x, y] = 0;
                    }
                    if (AreaErase) {
                        mapData.Area[x, y] = 0;
                    }
                    break;
                default:
                    // Wall and door modes act on the side of the cell nearest the click.
                    setEdge(x, y, nearestSide(e.X - x * cellSize, e.Y - y * cellSize));
                    break;
            }

            if (!before.SequenceEqual(mapData.GetDataBinary())) {
                mapData.PushUndoStack();
                EditFlag = true;
                Draw();
            }
        }

        private int nearestSide(int fx, int fy)
        {
            // Distances are listed in d order (top, right, bottom, left), and ties go to the lower
            // d; e.g. cs 16 with a click at (12,5) gives 5, 4, 11, 12, so the right side is
            // chosen.
            int[] dist = { fy, cellSize - fx, cellSize - fy, fx };
            int side = 0;
            for (int d = 1; d < 4; d++) {
                if (dist[d] < dist[side]) {
                    side = d;
                }
            }
            return side;
        }

        /// <summary>
        /// 描画モードの種類の辺にする。すでにその種類なら消す
        /// </summary>
        private void setEdge(int x, int y, int d)
        {
            const int WALL = 1, DOOR = 16;
            int nx, ny;
            bool inside = neighbour(x, y, d, out nx, out ny);
            int d2 = (d + 2) % 4;
            // 一方通行は上向き・右向き(UR)か下向き・左向き(DL)に通れる
            bool passIntoThis = (d == 2 || d == 3) == (DrawMode == Form1.OnlyWallUR || DrawMode == Form1.OnlyDoorUR);
            int tc = 0, tn = 0;
            switch (DrawMode) {
                case Form1.Wall:
                    tc = WALL; tn = WALL;
                    break;
                case Form1.Door:
                    tc = DOOR; tn = DOOR;
                    break;
                case Form1.OnlyWallUR:
                case Form1.OnlyWallDL:
                    // The wall goes on the side that blocks movement; movement checks only the
                    // leaving cell's own bit, so the open side is the one that can be crossed.
                    tc = passIntoThis ? WALL : 0;
                    tn = passIntoThis ? 0 : WALL;
                    break;
                case Form1.OnlyDoorUR:
                case Form1.OnlyDoorDL:
                    // One-way doors put the wall bit on the blocking side and the door bit on the
                    // passing side, which drawSide shows as a door with an arrowhead.
                    tc = passIntoThis ? WALL : DOOR;
                    tn = passIntoThis ? DOOR : WALL;
                    break;
                default:
                    return;
            }
            // mc and mn mask both the wall and the door bit of this edge, in this cell and in the
            // neighbour.
            int mc = (WALL | DOOR) << d, mn = (WALL | DOOR) << d2;
            // If the edge already has exactly this pattern, both sides are cleared, so each mode
            // works as a toggle; any other state is overwritten. On the border, only this cell is
            // checked and written.
            bool same = (mapData.Wall[x, y] & mc) == (tc << d)
                && (!inside || (mapData.Wall[nx, ny] & mn) == (tn << d2));
            if (same) {
                tc = 0;
                tn = 0;
            }
            mapData.Wall[x, y] = (byte)((mapData.Wall[x, y] & ~mc) | (tc << d));
            if (inside) {
                mapData.Wall[nx, ny] = (byte)((mapData.Wall[nx, ny] & ~mn) | (tn << d2));
            }
        }
    }
}
