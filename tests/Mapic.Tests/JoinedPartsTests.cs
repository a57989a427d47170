/*
 * Exercises several parts of the program together: the maze generator's wall grid, drawing by
 * keyboard in the controller window, HTML export from the bundled template, and the posting
 * dialogs. Walls use one bit per side of a cell, 1 top, 2 right, 4 bottom and 8 left, indexed [x,
 * y], and the controller test also reads the door bits 32 and 128 on the right and left sides.
 * Private handlers and fields are reached through Priv, so each test drives the same code that the
 * window's own events run. The posting-dialog tests share the StandIn fixture, whose local server
 * answers the web calls through the default proxy it installs.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace Mapic.Tests
{
    public class JoinedPartsTests
    {
        [Fact]
        public void RandomMazeWallsAgreeOnEverySizeAndSeed()
        {
            // Mazes of size 4 and size 20 are both built from seed 7, and a second maze from the
            // same size and seed must match the first cell for cell, so generation repeats for a
            // given size and seed.
            foreach (int size in new[] { 4, 20 }) {
                byte[,] w = new RandomMaze(size, size).GetRandomMaze(7);
                Assert.Equal(w, new RandomMaze(size, size).GetRandomMaze(7));
                int inner = 0;
                for (int i = 0; i < size; i++) {
                    // On the outer border, every cell of row 0 has its top bit, the last row its
                    // bottom bit, column 0 its left bit and the last column its right bit.
                    Assert.Equal(1, w[i, 0] & 1);
                    Assert.Equal(4, w[i, size - 1] & 4);
                    Assert.Equal(8, w[0, i] & 8);
                    Assert.Equal(2, w[size - 1, i] & 2);
                    for (int j = 0; j < size - 1; j++) {
                        // Each inner edge is stored on both cells: the right bit of (j, i) must
                        // equal the left bit of (j + 1, i), and the next check does the same for
                        // the bottom bit of a cell and the top bit of the cell below it.
                        Assert.Equal((w[j, i] >> 1) & 1, (w[j + 1, i] >> 3) & 1);
                        Assert.Equal((w[i, j] >> 2) & 1, (w[i, j + 1]) & 1);
                        // Counts the inner vertical walls, which must come to more than zero, so
                        // the maze is more than an empty box.
                        inner += (w[j, i] >> 1) & 1;
                    }
                }
                Assert.True(inner > 0);
            }
        }

        /// <summary>
        /// Delivers a key as a WM_KEYDOWN message to ProcessCmdKey, the route the form's shortcut
        /// keys take, passing the message and the key as its two arguments.
        /// </summary>
        static void Key(Form_Controller fc, Keys key)
        {
            object[] args = { Message.Create(IntPtr.Zero, 0x100, IntPtr.Zero, IntPtr.Zero), key };
            Priv.Call(typeof(Form_Controller), fc, "ProcessCmdKey", args);
        }

        [Fact]
        public void DirectionInputCarvesCorridorsAndUndoes()
        {
            MapData md = new MapData();
            md.SetMap(5, 5);
            using (Form owner = new Form())
            using (Form_Controller fc = new Form_Controller()) {
                owner.Show();
                fc.MapData = md;
                fc.Origin = 1;
                fc.AreaIcon = new IconList(IconType.Area);
                fc.TrapIcon = new IconList(IconType.Trap);
                fc.Owner = owner;
                fc.Show();
                // directionCheck is cleared before any key is sent, and the walls expected below
                // are the ones produced with it off.
                Priv.Get<CheckBox>(fc, "directionCheck").Checked = false;

                // Area type 2 is written into the private areaDrawType, and D4 sent before any
                // move must leave Area[0,0] at 0.
                Priv.Set(fc, "areaDrawType", (byte)2);
                Key(fc, Keys.D4);                   // 動く前のエリアは置かない
                Assert.Equal(0, md.Area[0, 0]);
                Key(fc, Keys.Right);                // (0,0) から (1,0) へ
                // Moving right from (0,0) walls in a corridor: (0,0) keeps its top, bottom and
                // left walls (1|4|8 = 13), (1,0) keeps its top, right and bottom walls (1|2|4 =
                // 7), and the edge they share stays open.
                Assert.Equal(1 | 4 | 8, md.Wall[0, 0]);
                Assert.Equal(1 | 2 | 4, md.Wall[1, 0]);
                // D1 turns the edge just crossed into a door: masking with 34 and with 136 shows
                // that each side has its door bit set and its wall bit clear.
                Key(fc, Keys.D1);
                Assert.Equal(32, md.Wall[0, 0] & 34);
                Assert.Equal(128, md.Wall[1, 0] & 136);
                // A single Ctrl+Z brings every wall byte back to 0, taking away both the corridor
                // and the door.
                Key(fc, Keys.Z | Keys.Control);
                Assert.All(md.Wall.Cast<byte>(), b => Assert.Equal(0, b));

                Key(fc, Keys.Right);
                // D2 makes the crossed edge one-way: (0,0) has no right wall, while (1,0) keeps
                // its left wall.
                Key(fc, Keys.D2);                   // (0,0) から (1,0) へだけ通れる
                Assert.Equal(0, md.Wall[0, 0] & 2);
                Assert.Equal(8, md.Wall[1, 0] & 8);
                // The area button paints the current cell (1,0) with type 2 and puts the arrow on
                // column 1.
                Priv.Call(fc, "areaButton_Click", null, EventArgs.Empty);
                Assert.Equal(2, md.Area[1, 0]);
                Assert.Equal(1, md.ArrowX);
                Assert.True(md.DrawArrowFlag);
            }
            using (Form_Controller fc = new Form_Controller()) {
                // Without MapData the window closes itself as soon as it is shown, so Visible
                // reads false.
                fc.Show();                          // マップなしでは開いてすぐ閉じる
                Assert.False(fc.Visible);
            }
        }

        [Fact]
        public void HtmlOutputFillsTheShippedTemplate()
        {
            // template.html has to sit beside the test assembly.
            string template = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "template.html");
            string dir = Path.Combine(Path.GetTempPath(), "mapic_html");
            Directory.CreateDirectory(dir);
            string page = Path.Combine(dir, "floor.html");
            using (System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(33, 33)) {
                // Output returns true on success; here it gets a 33x33 bitmap as the map image and
                // a memo that contains a CRLF.
                Assert.True(OutputHtml.Output(template, page, "B1F", bmp, "start\r\ngoal"));
            }
            string html = File.ReadAllText(page);
            Assert.Contains("<title>B1F</title>", html);
            Assert.Contains("src=\"floor.png\"", html);
            // The memo's line break becomes <br /> followed by the original CRLF, and no text
            // starting with [Map may remain in the page.
            Assert.Contains("start<br />\r\ngoal", html);
            Assert.DoesNotContain("[Map", html);
            // The image is written next to the page and named after it, matching the src attribute
            // checked above.
            Assert.True(File.Exists(Path.Combine(dir, "floor.png")));
        }
    }

    /// <summary>
    /// Shares the StandIn fixture, so the PhotoZo post reaches the fixture's local server.
    /// </summary>
    public class PostingDialogTests : IClassFixture<StandIn>
    {
        [Fact]
        public void TwitDialogKeepsTheAccountWhenAsked()
        {
            using (TwitDialog td = new TwitDialog()) {
                td.Show();
                // Text is typed into the private boxes as a user would type it.
                Priv.Get<TextBox>(td, "accountBox").Text = "mapic";
                Priv.Get<TextBox>(td, "passwordBox").Text = "p@ss";
                Priv.Get<CheckBox>(td, "checkSaveAccount").Checked = true;
                // Closing with checkSaveAccount ticked writes the account to twitdata.dat under
                // the startup path, and the next dialog must read both fields back from it.
                td.Close();
            }
            using (TwitDialog td = new TwitDialog()) {
                td.Show();
                Assert.Equal("mapic", Priv.Get<TextBox>(td, "accountBox").Text);
                Assert.Equal("p@ss", Priv.Get<TextBox>(td, "passwordBox").Text);
                td.Close();
            }
            // Removes the saved account so that later runs start empty.
            File.Delete(Path.Combine(Application.StartupPath, "twitdata.dat"));

            // A directory with the file's name makes the save fail; the handler records any
            // exception Windows Forms routes to ThreadException, and none may arrive.
            Directory.CreateDirectory(Path.Combine(Application.StartupPath, "twitdata.dat"));
            Exception thrown = null;
            System.Threading.ThreadExceptionEventHandler caught = (s, e) => thrown = e.Exception;
            Application.ThreadException += caught;
            try {
                using (TwitDialog td = new TwitDialog()) {
                    td.Show();
                    Priv.Get<CheckBox>(td, "checkSaveAccount").Checked = true;
                    td.Close();                     // 保存できなくても閉じる
                }
            } finally {
                Application.ThreadException -= caught;
                // Removes the handler and the directory even when the dialog throws.
                Directory.Delete(Path.Combine(Application.StartupPath, "twitdata.dat"));
            }
            Assert.Null(thrown);
        }

        [Fact]
        public void PhotozoDialogPostsTheImageAndKeepsItsUrl()
        {
            string file = Path.Combine(Path.GetTempPath(), "photozo_dialog.png");
            new System.Drawing.Bitmap(8, 8).Save(file, System.Drawing.Imaging.ImageFormat.Png);
            using (PhotozoDialog pd = new PhotozoDialog()) {
                // Title, Comment and TagMessage fill in the post; with the account the fixture
                // registers, postButton_Click must set DialogResult to OK and store the photo page
                // address in Url, and downloading that address must return the file byte for byte.
                pd.FileName = file;
                pd.Title = "map";
                pd.Comment = "B1F";
                pd.TagMessage = "mapic";
                pd.Show();
                Priv.Get<TextBox>(pd, "userBox").Text = "mapic";
                Priv.Get<TextBox>(pd, "passwordBox").Text = "mapicpass";
                Priv.Call(pd, "postButton_Click", null, EventArgs.Empty);
                Assert.Equal(DialogResult.OK, pd.DialogResult);
                Assert.StartsWith("http://photozou.jp/photo/show/", pd.Url);
                Assert.Equal(File.ReadAllBytes(file), StandIn.Get(pd.Url));
            }
        }
    }
}
