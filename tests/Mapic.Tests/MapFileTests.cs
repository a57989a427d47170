/*
 * Checks how map data is saved and loaded. Single maps go to .map files, and all open maps with
 * their memos go to one .mpi file, both through the main form's private methods. The tests also
 * cover MapFileData's byte checks, the undo limit, shifting and resizing in MapData, the setting
 * file with its fallback values, and icon lists built from a sheet or from the built-in images.
 * File tests work in the temp folder, and the setting test restores whatever setting file existed
 * before it ran.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using Xunit;

namespace Mapic.Tests
{
    public class MapFileTests
    {
        [Fact]
        public void MapsAndMemosSaveAsMapAndMpiAndLoadBack()
        {
            string dir = Path.Combine(Path.GetTempPath(), "mapic_files");
            Directory.CreateDirectory(dir);
            string mapFile = Path.Combine(dir, "cave.map"), mpiFile = Path.Combine(dir, "all.mpi");
            // The form opens with one map, mapList[0]; its map, its memo and the memo window are
            // edited before saving.
            using (Form1 f = new Form1()) {
                f.Show();
                List<MapFileData> mapList = Priv.Get<List<MapFileData>>(f, "mapList");
                MapData md = f.Map.GetMapData();
                md.Wall[1, 1] = 5;
                md.Floor[2, 2] = 20;
                md.Area[3, 3] = 2;
                mapList[0].Memo.Text = "地下1階";
                Priv.Get<Form_Memo>(f, "memo").Memo = mapList[0].Memo;
                // Keeps the first map's bytes to compare against after each load.
                byte[] saved = md.GetDataBinary();

                Priv.Set(f, "savefile", mapFile);
                Assert.True((bool)Priv.Call(f, "dataSave"));
                // Loading a .map adds it as a second entry with the same bytes and memo, titled
                // with the file name without its extension and not marked as edited.
                Assert.True((bool)Priv.Call(f, "dataLoad", mapFile));
                Assert.Equal(2, mapList.Count);
                Assert.Equal(saved, mapList[1].MapData.GetDataBinary());
                Assert.Equal("地下1階", mapList[1].Memo.Text);
                Assert.Equal("cave", mapList[1].MapTitle);
                Assert.False(mapList[1].MapEditFlag);

                mapList[1].MapData.Floor[0, 0] = 65;
                byte[] second = mapList[1].MapData.GetDataBinary();
                // Saving into a missing folder reports false instead of throwing.
                Assert.False((bool)Priv.Call(f, "saveMpiFile", Path.Combine(dir, "none", "all.mpi")));
                Assert.True((bool)Priv.Call(f, "saveMpiFile", mpiFile));
                // Loading the .mpi replaces the list rather than adding to it: there are still two
                // maps, the first keeps its default title, and both maps' bytes and the first memo
                // match what was saved.
                Assert.True((bool)Priv.Call(f, "loadMpiFile", mpiFile));
                Assert.Equal(2, mapList.Count);
                Assert.Equal("マップ0", mapList[0].MapTitle);
                Assert.Equal(saved, mapList[0].MapData.GetDataBinary());
                Assert.Equal(second, mapList[1].MapData.GetDataBinary());
                Assert.Equal("地下1階", mapList[0].Memo.Text);

                byte[] bad = File.ReadAllBytes(mpiFile);
                // Changing the first byte makes the file unreadable: loading returns false, and
                // the list keeps its two maps.
                bad[0] = (byte)'X';
                File.WriteAllBytes(mpiFile, bad);
                Assert.False((bool)Priv.Call(f, "loadMpiFile", mpiFile));
                Assert.Equal(2, mapList.Count);
                // The edit flags of the view, each map and each memo are cleared before the form
                // is disposed.
                f.Map.EditFlag = false;
                mapList.ForEach(m => { m.MapEditFlag = false; m.Memo.EditFlag = false; });
            }
        }

        [Fact]
        public void BadMapDataIsRefused()
        {
            MapFileData mfd = new MapFileData();
            // Four bytes cannot hold a 4x4 map, so this data is refused.
            Assert.False(mfd.SetMapFileBinary(new byte[] { 4, 4, 0, 0 }));
            // The data is two size bytes followed by three 16-byte layers; index 2 + 16 is the
            // first byte of the second layer, which holds floor values.
            byte[] data = new byte[4 * 4 * 3 + 2];
            data[0] = 4;
            data[1] = 4;
            data[2 + 16] = 124;                     // 床の値は 123 まで
            Assert.False(mfd.SetMapFileBinary(data));
            data[2 + 16] = 123;
            Assert.True(mfd.SetMapFileBinary(data));

            // A 200-character title comes back cut to 127 characters, and SetMpiFileBinary
            // advances index to the end of the record it read.
            mfd.MapTitle = new string('地', 200);   // 題名の長さは1バイトに収まる分まで
            byte[] mpi = mfd.GetMpiFileBinary();
            int index = 0;
            MapFileData back = new MapFileData();
            Assert.True(back.SetMpiFileBinary(mpi, ref index));
            Assert.Equal(new string('地', 127), back.MapTitle);
            Assert.Equal(mpi.Length, index);
        }

        [Fact]
        public void UndoLimitShiftAndResizeByOrigin()
        {
            MapData md = new MapData();
            md.SetMap(4, 4);
            // With a limit of 2, three pushes leave two undo steps: Floor goes from 3 to 2 to 1,
            // and a third Undo fails.
            md.UndoLimit = 2;
            for (byte i = 1; i <= 3; i++) {
                md.Floor[0, 0] = i;
                md.PushUndoStack();
            }
            Assert.True(md.Undo());
            Assert.True(md.Undo());
            Assert.False(md.Undo());
            Assert.Equal(1, md.Floor[0, 0]);

            md.Floor[0, 3] = 5;
            // Shift(1, 1) moves the value at (0,3) to (1,2): x grows by one and the y index
            // shrinks by one.
            md.Shift(1, 1);                         // 右へ1、上へ1
            Assert.Equal(5, md.Floor[1, 2]);
            // Growing to 5x5 with 0 keeps the bottom edge, so the contents move down one row and
            // the value lands at (1,3).
            md.ResizeMap(5, 5, 0);                  // 下端をそろえる
            Assert.Equal(5, md.Floor[1, 3]);
            // Cutting to 4x3 with 1 keeps the top rows, so the value three rows down is cut off
            // and (1,2) reads 0; after the resizes there is nothing to undo.
            md.ResizeMap(4, 3, 1);                  // 上端をそろえる
            Assert.Equal(0, md.Floor[1, 2]);
            Assert.False(md.CanUndo);

            // Clear leaves a state to return to: after it, one push and one Undo bring Floor[2,2]
            // back to 0.
            md.Clear();                             // 消去の直後から元に戻せる
            md.Floor[2, 2] = 7;
            md.PushUndoStack();
            Assert.True(md.Undo());
            Assert.Equal(0, md.Floor[2, 2]);
        }

        [Fact]
        public void SettingFileIsWrittenAndReadWithFallbacks()
        {
            // Reads the private settingFile path and turns backslashes into the host's separator;
            // the file's old contents are kept and written back in finally.
            string file = Priv.Get<string>(new Setting(), "settingFile").Replace('\\', Path.DirectorySeparatorChar);
            byte[] before = File.Exists(file) ? File.ReadAllBytes(file) : null;
            try {
                // Values that cannot be parsed, are out of range or are empty fall back to
                // defaults: width and height 20, cell size 12, undo limit 10 and font Courier New.
                // "opendoor" still maps to OpenDoor, and AxisDisp 5 and Origin 1 are kept.
                File.WriteAllText(file, "MapWidth=abc\nMapHeight=2\nCellSize=x\nUndoLimit=5000\nMapFontType=\nMapDoorType=opendoor\nAxisDisp=5\nOrigin=1\n", Encoding.ASCII);
                Setting s = new Setting();
                Assert.Equal(20, s.MapWidth);
                Assert.Equal(20, s.MapHeight);
                Assert.Equal(12, s.CellSize);
                Assert.Equal(10, s.UndoLimit);
                Assert.Equal("Courier New", s.MapFontType);
                Assert.Equal(DoorType.OpenDoor, s.MapDoorType);
                Assert.Equal(5, s.AxisDisp);
                s.MapWidth = 30;
                s.MemoFontSize = 12f;
                s.UseMouseWheel = false;
                // The saved file must carry the changed width, the float font size, the boolean,
                // and the Origin read earlier into a new Setting.
                Assert.True(s.SaveSetting());
                Setting t = new Setting();
                Assert.Equal(30, t.MapWidth);
                Assert.Equal(1, t.Origin);
                Assert.Equal(12f, t.MemoFontSize);
                Assert.False(t.UseMouseWheel);
            } finally {
                if (before == null) {
                    File.Delete(file);
                } else {
                    File.WriteAllBytes(file, before);
                }
            }
        }

        [Fact]
        public void IconListFromASheetOrTheBuiltInImages()
        {
            string sheet = Path.Combine(Path.GetTempPath(), "mapic_sheet.png");
            // A 96x32 sheet cut into 16-pixel icons gives 6 x 2 = 12 trap icons.
            using (Bitmap bmp = new Bitmap(96, 32, PixelFormat.Format8bppIndexed)) {
                bmp.Save(sheet, ImageFormat.Png);
            }
            using (IconList icons = new IconList(IconType.Trap, sheet)) {
                Assert.Equal(12, icons.Count);
                Assert.Equal(new Size(16, 16), icons[7].Size);
            }
            // A 100x32 sheet for areas gives the built-in set instead: 8 entries, none at index 0,
            // and brown at index 1.
            using (Bitmap wide = new Bitmap(100, 32)) {
                wide.Save(sheet, ImageFormat.Png);
            }
            using (IconList area = new IconList(IconType.Area, sheet)) {
                Assert.Equal(8, area.Count);
                Assert.Null(area[0]);
                Assert.Equal(Properties.Resources.brown.GetPixel(8, 8), area[1].GetPixel(8, 8));
            }
            // Without a sheet, the built-in trap set has 21 icons, and the bottom-left pixel of
            // icon 2 is transparent.
            using (IconList trap = new IconList(IconType.Trap)) {
                Assert.Equal(21, trap.Count);
                Assert.Equal(0, trap[2].GetPixel(0, 15).A);
            }
        }
    }
}
