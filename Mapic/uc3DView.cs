/*
 * Draws a first-person wireframe view of the map from the current cell and facing. From the
 * current cell it walks up to three cells ahead, drawing side walls and doors on each step, and
 * stops at the first wall or door in front; the coordinates and a compass name go in the top-left
 * corner. Walls come from the MapData it is given, one byte per cell: bit d marks a wall and bit
 * 4+d a door on side d (0 up, 1 right, 2 down, 3 left). The position is held as array coordinates,
 * while X and Y use shown coordinates, converted by toShownY according to Origin. Moving and
 * turning change only this control's state, and movement wraps around the map edges.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Mapic
{
    /// <summary>
    /// マップを一人称視点のワイヤーフレームで表示するコントロール
    /// </summary>
    public class uc3DView : UserControl
    {
        /// <summary>
        /// Number of cells drawn ahead; the loop uses frames 0 to 3, each nested inside the one
        /// before.
        /// </summary>
        private const int VIEW_DEPTH = 3;
        private static readonly string[] DIRECTION_NAME = { "北", "東", "南", "西" };

        private MapData mapData = null;
        /// <summary>
        /// 1 makes the shown Y equal to the array row; any other value counts rows from the bottom.
        /// </summary>
        private int origin = 0;
        /// <summary>現在地（配列の座標）</summary>
        private int posX = 0;
        private int posY = 0;
        /// <summary>向き 0:上 1:右 2:下 3:左</summary>
        private int direction = 0;

        public MapData MapData
        {
            set
            {
                mapData = value;
                // Clamps the position into the new map so Wall lookups stay in range after a
                // smaller map is set; a null or empty map skips the clamp, and the facing is kept.
                if (mapData != null && mapData.Width > 0 && mapData.Height > 0) {
                    posX = Math.Min(posX, mapData.Width - 1);
                    posY = Math.Min(posY, mapData.Height - 1);
                }
                Invalidate();
            }
        }

        /// <summary>
        /// 現在地のX座標（表示座標）
        /// </summary>
        public int X
        {
            // X is the array column as is, since only rows are flipped between array and shown
            // coordinates.
            get { return posX; }
            set
            {
                posX = value;
                Invalidate();
            }
        }

        /// <summary>
        /// 現在地のY座標（表示座標。Origin 0 は下から数える）
        /// </summary>
        public int Y
        {
            get { return toShownY(posY); }
            set
            {
                // toShownY is its own inverse, so one call converts a shown row to an array row;
                // with no map yet the value is stored unconverted.
                posY = toShownY(value);
                Invalidate();
            }
        }

        public int Origin
        {
            get { return origin; }
            set
            {
                // posY is not changed here, so switching Origin moves nothing and only changes the
                // Y that is reported.
                origin = value;
                Invalidate();
            }
        }

        public uc3DView()
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        /// <summary>
        /// 表示座標と配列の行を相互に変換する（同じ式で両方向）
        /// </summary>
        private int toShownY(int y)
        {
            if (origin == 1 || mapData == null) {
                return y;
            }
            // Example: Height 8 and Origin 0 turn array row 0 into shown row 7, and shown row 7
            // back into row 0.
            return mapData.Height - 1 - y;
        }

        /// <summary>
        /// 向いている方向へ1マス進む
        /// </summary>
        public void MoveForward(bool ignoreWall)
        {
            step(direction, ignoreWall);
        }

        /// <summary>
        /// 向きを変えずに 向き + direction の方向へ1マス進む（1:右 2:後 3:左）
        /// </summary>
        public void MoveMap(int direction, bool ignoreWall)
        {
            // The offset must be non-negative, because C# % keeps the sign; e.g. facing 3 with
            // offset 2 steps toward (3+2)%4 = 1, to the right.
            step((this.direction + direction) % 4, ignoreWall);
        }

        /// <summary>
        /// 右に direction 回 90度回る
        /// </summary>
        public void TurnDirection(int direction)
        {
            // Turning left is an offset of 3; e.g. facing 2 turned by 3 becomes 1.
            this.direction = (this.direction + direction) % 4;
            Invalidate();
        }

        private void step(int d, bool ignoreWall)
        {
            if (mapData == null) {
                return;
            }
            // Only this cell's own side bit blocks the move; the neighbour's opposite side is not
            // checked, so a wall marked on one side only blocks movement from that side.
            if (!ignoreWall && isWall(posX, posY, d)) {
                return;
            }
            nextCell(posX, posY, d, out posX, out posY);
            Invalidate();
        }

        private bool isWall(int x, int y, int d)
        {
            // Example: a wall byte of 0x12 has a wall on side 1 and a door on side 0.
            return ((mapData.Wall[x, y] >> d) & 1) == 1;
        }

        private bool isDoor(int x, int y, int d)
        {
            return ((mapData.Wall[x, y] >> (4 + d)) & 1) == 1;
        }

        /// <summary>
        /// 隣のマス。マップの端では反対側に出る
        /// </summary>
        private void nextCell(int x, int y, int d, out int nx, out int ny)
        {
            // Adding Width or Height before % keeps the result non-negative, so stepping left from
            // column 0 of a 5-wide map gives (0-1+5)%5 = 4.
            nx = (x + (d == 1 ? 1 : d == 3 ? -1 : 0) + mapData.Width) % mapData.Width;
            ny = (y + (d == 2 ? 1 : d == 0 ? -1 : 0) + mapData.Height) % mapData.Height;
        }

        /// <summary>
        /// 奥行き depth の枠
        /// </summary>
        private Rectangle frame(int depth)
        {
            // Each depth shrinks by 0.55, with a 0.95 margin overall; for a 200x200 control,
            // depths 0 to 3 give centred squares of 190, 104, 57 and 31 px.
            double scale = Math.Pow(0.55, depth) * 0.95;
            int w = (int)(this.Width * scale);
            int h = (int)(this.Height * scale);
            return new Rectangle((this.Width - w) / 2, (this.Height - h) / 2, w, h);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics g = e.Graphics;
            // The view is cleared before the map check, so a missing or empty map shows plain
            // black without the coordinate text.
            g.Clear(Color.Black);
            if (mapData == null || mapData.Width == 0 || mapData.Height == 0) {
                return;
            }
            using (Pen pen = new Pen(Color.LightGreen)) {
                // Works on a copy of the position so drawing does not move the viewer; each cell's
                // side walls fill the space between its near and far frames.
                int x = posX, y = posY;
                for (int depth = 0; depth < VIEW_DEPTH; depth++) {
                    Rectangle near = frame(depth);
                    Rectangle far = frame(depth + 1);
                    // (direction+3)%4 is the viewer's left side and (direction+1)%4 the right
                    // side.
                    drawSideWall(g, pen, near, far, x, y, (direction + 3) % 4, true);
                    drawSideWall(g, pen, near, far, x, y, (direction + 1) % 4, false);
                    // A wall or door ahead closes the corridor at the far frame and ends the loop;
                    // if there is none within three cells, the corridor is left open.
                    if (isWall(x, y, direction) || isDoor(x, y, direction)) {
                        g.DrawRectangle(pen, far);
                        if (isDoor(x, y, direction)) {
                            // The door is half as wide as the far frame, starts a quarter in from
                            // its left and top, and reaches the frame's bottom.
                            g.DrawRectangle(pen, far.Left + far.Width / 4, far.Top + far.Height / 4, far.Width / 2, far.Height * 3 / 4);
                        }
                        break;
                    }
                    nextCell(x, y, direction, out x, out y);
                }
            }
            string text = String.Format("({0},{1}) {2}", X, Y, DIRECTION_NAME[direction]);
            using (Font font = new Font(FontFamily.GenericSansSerif, 9)) {
                g.DrawString(text, font, Brushes.White, 2, 2);
            }
        }

        /// <summary>
        /// 左右の壁を描く。壁がなければ隣の通路の奥の壁の縁を描く
        /// </summary>
        private void drawSideWall(Graphics g, Pen pen, Rectangle near, Rectangle far, int x, int y, int d, bool left)
        {
            // nx and fx are the x positions of the near and far frame edges on this side.
            int nx = left ? near.Left : near.Right;
            int fx = left ? far.Left : far.Right;
            if (isWall(x, y, d) || isDoor(x, y, d)) {
                // A wall is the trapezoid joining the near and far corners; the two verticals
                // drawn at the end close it.
                g.DrawLine(pen, nx, near.Top, fx, far.Top);
                g.DrawLine(pen, nx, near.Bottom, fx, far.Bottom);
                if (isDoor(x, y, d)) {
                    // The door spans the middle half of the wall's depth, interpolated between the
                    // near and far edges; its top sits a quarter of the local frame height below
                    // the ceiling line, so it narrows with perspective.
                    int dx1 = nx + (fx - nx) / 4, dx2 = nx + (fx - nx) * 3 / 4;
                    int top1 = near.Top + (far.Top - near.Top) / 4 + near.Height / 4;
                    int top2 = near.Top + (far.Top - near.Top) * 3 / 4 + far.Height / 4;
                    int bottom1 = near.Bottom + (far.Bottom - near.Bottom) / 4;
                    int bottom2 = near.Bottom + (far.Bottom - near.Bottom) * 3 / 4;
                    g.DrawLine(pen, dx1, bottom1, dx1, top1);
                    g.DrawLine(pen, dx1, top1, dx2, top2);
                    g.DrawLine(pen, dx2, top2, dx2, bottom2);
                }
            } else {
                // With no wall, only the far frame's top and bottom edges are carried sideways,
                // outlining the wall that faces the viewer across the open side passage.
                g.DrawLine(pen, nx, far.Top, fx, far.Top);
                g.DrawLine(pen, nx, far.Bottom, fx, far.Bottom);
            }
            g.DrawLine(pen, nx, near.Top, nx, near.Bottom);
            g.DrawLine(pen, fx, far.Top, fx, far.Bottom);
        }
    }
}
