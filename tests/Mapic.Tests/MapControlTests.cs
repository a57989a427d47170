/*
 * Drives the map editing control, its wrapper and the 3D preview through their mouse handlers and
 * movement methods. The clicks treat cells as 16 pixels square, so pixel (24,17) lies in cell
 * (1,1) just below its top edge, and pixel (40,40) lies in cell (2,2). Wall bits are 1 top, 2
 * right, 4 bottom and 8 left, the door bits 16, 32, 64 and 128 sit on the same sides, and arrays
 * are indexed [x, y]. Origin 1 shows y counting down from the top row, while origin 0 counts up
 * from the bottom row.
 */
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace Mapic.Tests
{
    public class MapControlTests
    {
        /// <summary>
        /// Creates a fresh control holding a 4x4 map, with the given origin.
        /// </summary>
        static ucMap NewMap(int origin)
        {
            ucMap map = new ucMap();
            MapData md = new MapData();
            md.SetMap(4, 4);
            map.SetMapData(md);
            map.Origin = origin;
            return map;
        }

        static void Click(ucMap map, int x, int y)
        {
            // Calls the protected OnMouseDown with a single left click at pixel (x, y).
            Priv.Call(map, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, x, y, 0));
        }

        [Fact]
        public void EdgeToolsSetBothSidesOfTheEdge()
        {
            ucMap map = NewMap(0);
            map.DrawMode = Form1.Wall;
            Click(map, 24, 17);                     // (1,1) の上辺
            // A click with the wall tool sets the top bit of (1,1) and the bottom bit of (1,0),
            // and clicking the same edge again clears both.
            Assert.Equal(1, map.Wall[1, 1]);
            Assert.Equal(4, map.Wall[1, 0]);
            Click(map, 24, 17);
            Assert.Equal(0, map.Wall[1, 1] | map.Wall[1, 0]);
            // On the outer border, only the cell inside the map gets the bit.
            Click(map, 8, 1);                       // 外周の辺は内側だけ
            Assert.Equal(1, map.Wall[0, 0]);

            map.DrawMode = Form1.Door;
            Click(map, 31, 24);                     // (1,1) の右辺
            Assert.Equal(32, map.Wall[1, 1]);
            Assert.Equal(128, map.Wall[2, 1]);

            // One-way tools mark a single side: here (1,1) gets its bottom bit, while (1,2) has
            // neither a top wall nor a top door (mask 17).
            map.DrawMode = Form1.OnlyWallUR;        // (1,2) から (1,1) へ上向きに通れる
            Click(map, 24, 33);
            Assert.Equal(4, map.Wall[1, 1] & 4);
            Assert.Equal(0, map.Wall[1, 2] & 17);

            map.DrawMode = Form1.OnlyWallDL;        // (3,2) から (2,2) へ左向きに通れる
            Click(map, 47, 40);
            Assert.Equal(2, map.Wall[2, 2]);
            Assert.Equal(0, map.Wall[3, 2]);

            // The one-way door puts door bit 32 on (0,3) and a plain left wall, 8, on (1,3).
            map.DrawMode = Form1.OnlyDoorUR;        // (0,3) から (1,3) へ右向き
            Click(map, 15, 56);
            Assert.Equal(32, map.Wall[0, 3]);
            Assert.Equal(8, map.Wall[1, 3]);

            // This puts a bottom door (64) on (3,0) and a top wall (1) on (3,1).
            map.DrawMode = Form1.OnlyDoorDL;        // (3,0) から (3,1) へ下向き
            Click(map, 56, 15);
            Assert.Equal(64, map.Wall[3, 0]);
            Assert.Equal(1, map.Wall[3, 1]);
            // The edits above leave EditFlag set.
            Assert.True(map.EditFlag);
        }

        [Fact]
        public void CellToolsEraseAndUndo()
        {
            ucMap map = NewMap(0);
            // Trap, area and text tools each write their draw type into a cell; traps and text
            // share Floor while areas use Area, so the area click leaves the trap in place.
            map.DrawMode = Form1.Trap;
            map.TrapDrawType = 18;
            Click(map, 8, 8);
            Assert.Equal(18, map.Floor[0, 0]);
            map.DrawMode = Form1.Area;
            map.AreaDrawType = 3;
            Click(map, 8, 8);
            Assert.Equal(3, map.Area[0, 0]);
            map.DrawMode = Form1.TextMode;
            map.TextDrawType = 65;
            Click(map, 40, 40);
            Assert.Equal(65, map.Floor[2, 2]);
            // Repeated text clicks on one cell go 65, then 97, then 0: the upper-case ASCII
            // letter, the lower-case one, and then empty.
            Click(map, 40, 40);
            Assert.Equal(97, map.Floor[2, 2]);
            Click(map, 40, 40);
            Assert.Equal(0, map.Floor[2, 2]);

            map.DrawMode = Form1.Wall;
            // Pixel (8,15) is the bottom edge of (0,0), giving Wall[0,0] = 4 and Wall[0,1] = 1.
            Click(map, 8, 15);                      // (0,0) と (0,1) の間の壁
            map.DrawMode = Form1.Erase;
            map.WallErase = true;
            map.IconErase = true;
            // Erasing with walls and icons selected clears the cell's walls, the matching side of
            // its neighbour and its floor icon, but leaves its area in place.
            Click(map, 8, 8);
            Assert.Equal(0, map.Wall[0, 0] | map.Wall[0, 1] | map.Floor[0, 0]);
            Assert.Equal(3, map.Area[0, 0]);

            // One Undo brings back the whole erase, both the wall and the trap; one Redo repeats
            // it, and after that nothing is left to redo.
            map.Undo();
            Assert.Equal(4, map.Wall[0, 0]);
            Assert.Equal(18, map.Floor[0, 0]);
            map.Redo();
            Assert.Equal(0, map.Wall[0, 0]);
            Assert.False(map.CanRedo);
        }

        [Fact]
        public void WrapperWithoutAxesTakesTheSizeOfNewMapData()
        {
            ucMapWrapper wrapper = new ucMapWrapper();
            // With axes off, SetMapData must resize the wrapper to the size of the control showing
            // the new 8x6 map.
            wrapper.AxisFlag = false;
            wrapper.SetMap(4, 4);
            MapData md = new MapData();
            md.SetMap(8, 6);
            wrapper.SetMapData(md);
            Assert.Equal(wrapper.Map.Size, wrapper.Size);
        }

        [Fact]
        public void MousePointAndIconListUseShownCoordinates()
        {
            foreach (int origin in new[] { 0, 1 }) {
                ucMap map = NewMap(origin);
                // The value 20 goes into Floor at array index (1,0), and the mouse at pixel (18,2)
                // is over that same cell.
                map.GetMapData().Floor[1, 0] = 20;
                Priv.Call(map, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, 18, 2, 0));
                // Origin 1 shows the cell as (1,0); origin 0 flips y to 4 - 1 - 0 = 3, giving
                // (1,3). IconList reports the icon at the same shown point.
                Point expected = origin == 1 ? new Point(1, 0) : new Point(1, 3);
                Assert.Equal(expected, map.MousePoint);
                Assert.Equal(new[] { expected }, map.IconList);
            }
        }
    }

    public class PreviewTests
    {
        /// <summary>
        /// Creates a preview of md with the given origin, placed at shown position (x, y).
        /// </summary>
        static uc3DView View(MapData md, int origin, int x, int y)
        {
            uc3DView view = new uc3DView();
            view.MapData = md;
            view.Origin = origin;
            view.X = x;
            view.Y = y;
            return view;
        }

        [Fact]
        public void MovesStopAtWallsAndPassDoorsAndOneWayWalls()
        {
            MapData md = new MapData();
            md.SetMap(3, 3);
            // Each edge is set on both cells: (1,1) has a top wall and a bottom door, matched by
            // (1,0) and (1,2), while only (2,1) carries the wall between (1,1) and (2,1).
            md.Wall[1, 1] = 1 | 64;                 // 北は壁、南は扉
            md.Wall[1, 0] = 4;
            md.Wall[1, 2] = 16;
            md.Wall[2, 1] = 8;                      // (1,1) から (2,1) へだけ通れる
            uc3DView view = View(md, 1, 1, 1);
            // The view starts facing up, so the top wall holds Y at 1.
            view.MoveForward(false);
            Assert.Equal(1, view.Y);
            view.MoveMap(2, false);                 // 後ろへ：扉を通る
            Assert.Equal(2, view.Y);
            view.MoveForward(false);
            view.MoveMap(1, false);                 // 右へ：一方通行を通る
            Assert.Equal(new Point(2, 1), new Point(view.X, view.Y));
            // From (2,1), the left wall 8 blocks the way back.
            view.MoveMap(3, false);
            Assert.Equal(2, view.X);
            view.TurnDirection(3);
            // After turning with 3, forward moves left, and passing true goes through the wall
            // into (1,1).
            view.MoveForward(true);                 // 壁を無視する
            Assert.Equal(1, view.X);
            view.MoveForward(false);
            // The view steps from (1,1) to (0,1), then off the left edge, arriving at column 2.
            view.MoveForward(false);                // 端から反対側へ
            Assert.Equal(2, view.X);
        }

        [Fact]
        public void ShownYFollowsTheOrigin()
        {
            MapData md = new MapData();
            md.SetMap(3, 4);
            uc3DView view = View(md, 0, 0, 0);
            // With origin 0 counting from the bottom row, moving forward raises the shown Y from 0
            // to 1.
            view.MoveForward(false);
            Assert.Equal(1, view.Y);
            view.Origin = 1;
            // The same cell under origin 1, on a 4-row map, shows as 4 - 1 - 1 = 2.
            Assert.Equal(2, view.Y);
        }
    }
}
