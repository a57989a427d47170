/*
 * Main window of a grid map editor. It keeps a list of maps, each with its own memo, and shows one
 * of them at a time in the mapping control. Radio buttons set the control's DrawMode from the byte
 * constants. The drawing menu items only check a radio button, so both paths reach the same
 * handlers. Switching maps goes through MapSelect's SelectedIndex, whose handler MapChange stores
 * the outgoing map's state before loading the next one; mapList, the combo items and choiceMap
 * therefore have to stay aligned by index. Maps are read and written either one per .map file or
 * all together in one .mpi file, and a timer keeps the coordinate label, the undo/redo items and
 * the tool icon previews current.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Text;

namespace Mapic {
    /// <summary>
    /// MapicのFormクラス
    /// </summary>
    public partial class Form1 : Form {
        /// <summary>描画モード　壁</summary>
        public const byte Wall = 0x01;
        /// <summary>描画モード　扉</summary>
        public const byte Door = 0x02;
        /// <summary>描画モード　一方通行壁　URまたはLR</summary>
        public const byte OnlyWallUR = 0x03;
        /// <summary>描画モード　一方通行壁　DLまたはRL</summary>
        public const byte OnlyWallDL = 0x04;
        /// <summary>描画モード　一方通行扉　URまたはLR</summary>
        public const byte OnlyDoorUR = 0x05;
        /// <summary>描画モード　一方通行扉　DLまたはRL</summary>
        public const byte OnlyDoorDL = 0x06;
        /// <summary>描画モード　テキスト（文字）</summary>
        public const byte TextMode = 0x11;
        /// <summary>描画モード　トラップ（アイコン）</summary>
        public const byte Trap = 0x12;
        /// <summary>描画モード　エリア</summary>
        public const byte Area = 0x13;
        /// <summary>描画モード　消しゴム</summary>
        public const byte Erase = 0xef;

        /// <summary>
        /// Path of the .map file for the current single-map save. An empty string makes mapSave
        /// show a dialog first, and the new, add-map, clear-all and random-map commands all reset
        /// it to empty.
        /// </summary>
        private string savefile;
        /// <summary>
        /// Form width captured in Form1_Load before any map sizing. adjustSize uses Math.Max with
        /// it, so the form never shrinks below its designed width.
        /// </summary>
        private int default_width;
        /// <summary>
        /// Height counterpart of default_width, used the same way by adjustSize.
        /// </summary>
        private int default_height;
        /// <summary>
        /// Preview window. The launch command builds a fresh one whenever the current one is not
        /// visible and copies the map, origin, wall option and start position into it.
        /// </summary>
        private mapPreview mp;
        /// <summary>
        /// Memo window owned by this form. It lives for the whole session, and its Memo property is
        /// swapped to the memo of whichever map is selected.
        /// </summary>
        private Form_Memo memo;
        /// <summary>
        /// Width in cells used for new and added maps, and offered as the default by the resize
        /// dialog. It is public and is updated after a resize or a .map load.
        /// </summary>
        public int map_x;
        public int map_y;
        /// <summary>
        /// Last cell position written to lblPoint. The timer keeps it so that it rewrites the label
        /// only when the position changes.
        /// </summary>
        private Point mousePoint;
        /// <summary>
        /// Area type whose icon is currently on btnArea. The timer compares it with
        /// mapping.AreaDrawType on each tick to decide whether to rebuild the button image.
        /// </summary>
        private byte areaDrawing;
        /// <summary>
        /// Trap type whose icon is currently on btnTrap, compared on each tick the same way as
        /// areaDrawing.
        /// </summary>
        private byte trapDrawing;
        /// <summary>
        /// Character code currently drawn on btnText, compared with mapping.TextDrawType on each
        /// tick.
        /// </summary>
        private byte textDrawing;
        /// <summary>
        /// Start column given to a newly launched preview. Only the preview position dialog sets
        /// it; preview_y holds the row.
        /// </summary>
        private int preview_x;
        private int preview_y;
        /// <summary>
        /// Every open map with its memo. Entry i here is item i in MapSelect, and appendMapList
        /// caps the list at 255 entries.
        /// </summary>
        private List<MapFileData> mapList;
        /// <summary>
        /// Index of the map currently shown in mapping. MapChange treats it as the outgoing slot
        /// when storing state and updates it last.
        /// </summary>
        private int choiceMap;
        /// <summary>
        /// Path of the last .mpi file read or written, used to prefill the .mpi save dialog. An
        /// empty string means there is none yet.
        /// </summary>
        private string mpiFileName;
        /// <summary>
        /// Persisted preferences. They are loaded in Form1_Load, replaced by the settings dialog
        /// and written back in Form1_FormClosed.
        /// </summary>
        private Setting setting;
        /// <summary>
        /// Area icon set shared with the mapping control, the choice dialog and the direction input
        /// dialog; trapIcon is shared the same way.
        /// </summary>
        private IconList areaIcon;
        private IconList trapIcon;

        #region パブリックメソッド，プロパティ
        /// <summary>
        /// このオブジェクトで保持しているマップのデータ
        /// </summary>
        public ucMap Map {
            // Pass-through to the map held by the mapping control, so callers always see whichever
            // map is currently selected.
            get {
                return mapping.Map;
            }
        }
        #endregion

        /// <summary>
        /// Drawing tools in the top-to-bottom order of their radio buttons. The mouse wheel steps
        /// through this order, so reordering the members changes the wheel cycle.
        /// </summary>
        enum RadioSelection {
            Wall,
            Door,
            Erase,
            URWall,
            DLWall,
            URDoor,
            DLDoor,
            Area,
            Trap,
            Letter
        }

        /// <summary>
        /// Written as UTF-16 bytes, so its 9 characters take 18 bytes at the start of an .mpi file.
        /// loadMpiFile reads the map count from the byte right after them.
        /// </summary>
        private const String MPI_HEADER = "Mapic_mpi";  //mpiファイルのヘッダ
        /// <summary>
        /// Each title update appends " : " and the selected map's title to this prefix.
        /// </summary>
        private const String TITLE = "Mapic Ver0.75";   //フォームのタイトル

        #region コンストラクタ，フォームイベント
        /// <summary>
        /// コンストラクタ　UI部分の初期化などを行う
        /// </summary>
        public Form1() {
            // Only builds the designer controls. All data setup waits for Form1_Load, so fields
            // such as setting and mapList stay null until the form has loaded.
            InitializeComponent();
        }

        /// <summary>
        /// フォームが呼ばれたときにはじめに呼ばれるイベント
        /// 各種初期化を行う
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void Form1_Load(object sender, EventArgs e) {
            // Settings are created first because the icon files, map size, undo limit and display
            // options below are all read from them.
            setting = new Setting();
            areaIcon = new IconList(IconType.Area, setting.AreaIconFile);
            trapIcon = new IconList(IconType.Trap, setting.TrapIconFile);
            // The mapping control gets both icon lists before any map data is set on it.
            mapping.AreaIcon = areaIcon;
            mapping.TrapIcon = trapIcon;

            mapList = new List<MapFileData>();

            // map_x and map_y start at the configured size, which new and added maps use later.
            this.map_x = setting.MapWidth;
            this.map_y = setting.MapHeight;

            // The form's designed size is recorded before adjustSize runs, so from then on it
            // serves as the minimum size.
            this.default_height = this.Height;
            this.default_width = this.Width;

            // This default map is built even when a file is given on the command line. It enters
            // mapList only when no file is loaded.
            MapData md = new MapData();
            md.SetMap(setting.MapWidth, setting.MapHeight);
            md.UndoLimit = setting.UndoLimit;
            // Axis display is applied before the map data, in the same order used by the file-load
            // and new-map paths.
            mapping.SetAxisDisp(setting.AxisDisp);
            mapping.SetMapData(md);
            mapping.MapFontType = setting.MapFontType;
            mapping.Origin = setting.Origin;
            mapping.AxisFlag = setting.AxisFlag;
            mapping.CellSize = setting.CellSize;
            mapping.MapDoorType = setting.MapDoorType;
            // Fits the form to the control at the configured cell size. The default size is
            // already captured, so this call can only grow the form.
            adjustSize();

            this.savefile = "";

            // A preview is created up front so that handlers can read and set mp.X, mp.Y and
            // mp.Visible before the user first opens one.
            mp = new mapPreview();
            mp.ParentMapForm = this;
            mp.Map = mapping.GetMapData();
            mp.Origin = setting.Origin;
            mp.InitMapPreview();    //プレビューのデータを初期化

            // The memo window is owned by this form and starts hidden; the memo menu command shows
            // it later.
            memo = new Form_Memo();
            this.AddOwnedForm(this.memo);
            memo.Visible = false;
            memo.FontSize = setting.MemoFontSize;

            mousePoint = new Point();
            // Starts the polling that keeps the coordinate label, the undo/redo items and the tool
            // icons current.
            timer1.Enabled = true;

            this.Text = Form1.TITLE;
            // The cell-size check marks are recomputed from mapping.CellSize whenever that menu is
            // clicked open, so this initial mark is provisional.
            tsmCellSmall.Checked = true;
            preview_x = 0;
            preview_y = 0;
            tsmGuide.Checked = mapping.DrawGuideFlag;

            tsmFontSmall.Checked = true;

            mpiFileName = "";

            // Copies the designer's initial checkbox states, all checked, into the control's three
            // erase flags.
            mapping.IconErase = chkDeleteIcon.Checked;
            mapping.AreaErase = chkDeleteArea.Checked;
            mapping.WallErase = chkDeleteWall.Checked;

            // Clears the designer placeholder. The timer fills the label once the mouse position
            // differs from mousePoint.
            lblPoint.Text = "";

            //ファイルが開かれていたら起動時に読込み
            string[] arg = Environment.GetCommandLineArgs();
            // GetCommandLineArgs puts the program path at index 0, so a length of 2 means exactly
            // one extra argument. Any other count starts with the default map.
            if (arg.Length == 2) {
                // fileOpen fills mapList from the file, with one map for a .map and all maps for
                // an .mpi, and selects an entry.
                if (fileOpen(arg[1])) {
                    mapping.SetAxisDisp(setting.AxisDisp);
                    // mapList started empty, so entry 0 is the only map after a .map load, or the
                    // first map after an .mpi load.
                    mapping.SetMapData(mapList[0].MapData);
                    memo.Memo = mapList[0].Memo;
                    memo.Memo = mapList[MapSelect.SelectedIndex].Memo;
                    adjustSize();
                } else {    //失敗したら初期データ
                    // When the load fails, the map built above becomes the only list entry, with a
                    // fresh empty memo.
                    MapFileData mfd = new MapFileData();
                    mfd.SetMapData(md);
                    Memo m = new Memo();
                    mfd.SetMemo(m);
                    memo.Memo = m;
                    // appendMapList returns 0 here. choiceMap also starts at 0, so MapChange sees
                    // no switch and the map stays as set above.
                    MapSelect.SelectedIndex = appendMapList(mfd);
                }
            } else {    //開かれていなかったら初期データ
                // Without a file argument, the default map becomes entry 0 with a fresh empty
                // memo.
                MapFileData mfd = new MapFileData();
                mfd.SetMapData(md);
                Memo m = new Memo();
                mfd.SetMemo(m);
                memo.Memo = m;
                MapSelect.SelectedIndex = appendMapList(mfd);
            }

            // The title is read through MapSelect.SelectedIndex, which by now points at the entry
            // chosen above.
            this.Text = Form1.TITLE + " : " + mapList[MapSelect.SelectedIndex].MapTitle;

            // The wheel handler is attached here; it cycles the drawing tools only while
            // setting.UseMouseWheel is on.
            this.MouseWheel += Form1_MouseWheel;
        }

        /// <summary>
        /// Moves the drawing tool one step per wheel event. Scrolling down (negative Delta) moves
        /// to the next RadioSelection and scrolling up moves to the previous one, wrapping at both
        /// ends.
        /// </summary>
        void Form1_MouseWheel(object sender, MouseEventArgs e) {
            if (setting.UseMouseWheel) {
                RadioSelection select = getRadioSelection();
                // The enum value is the tool's position in the cycle, from 0 for Wall to 9 for
                // Letter.
                int num = (int)select;
                num += (e.Delta < 0) ? 1 : -1;
                // The C# remainder keeps the sign. From Wall (0), scrolling up gives -1 % 10 = -1,
                // and the loop below adds 10 to reach Letter (9). From Letter, scrolling down
                // gives 10 % 10 = 0, back to Wall.
                num %= Enum.GetNames(typeof(RadioSelection)).Length;
                while (num < 0) {
                    num += Enum.GetNames(typeof(RadioSelection)).Length;
                }
                // Checking the radio button fires its CheckedChanged handler, which sets
                // mapping.DrawMode.
                setRadioSelection((RadioSelection)num);
            }            
        }

        /// <summary>
        /// 壁の描画モードに切り替える
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rdbWall_CheckedChanged(object sender, EventArgs e) {
            // The designer checks rdbWall at start and sets mapping.DrawMode to 1, the value of
            // Wall, so the initial state matches without this handler running.
            mapping.DrawMode = Form1.Wall;
        }

        /// <summary>
        /// 扉の描画モードに切り替える
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rdbDoor_CheckedChanged(object sender, EventArgs e) {
            mapping.DrawMode = Form1.Door;
        }

        /// <summary>
        /// 消去モードに切り替える
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rdbErase_CheckedChanged(object sender, EventArgs e) {
            // Which layers the eraser removes is set separately by the three delete checkboxes.
            mapping.DrawMode = Form1.Erase;
        }

        /// <summary>
        /// 一方通行壁モードに切り替える
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rdbURWall_CheckedChanged(object sender, EventArgs e) {
            // One-way wall in the ↑/→ direction shown on the button label; the DL handler below is
            // the ↓/← counterpart.
            mapping.DrawMode = Form1.OnlyWallUR;
        }

        /// <summary>
        /// 一方通行壁モードに切り替える
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rdbDLWall_CheckedChanged(object sender, EventArgs e) {
            mapping.DrawMode = Form1.OnlyWallDL;
        }

        /// <summary>
        /// 一方通行ドア　モードに切り替える
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rdbURDoor_CheckedChanged(object sender, EventArgs e) {
            // One-way door in the ↑/→ direction; the DL door handler below is the ↓/← counterpart.
            mapping.DrawMode = Form1.OnlyDoorUR;
        }

        /// <summary>
        /// 一方通行ドア　モードに切り替える
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rdbDLDoor_CheckedChanged(object sender, EventArgs e) {
            mapping.DrawMode = Form1.OnlyDoorDL;
        }

        private void Form1_KeyDown(object sender, KeyEventArgs e) {
        }

        private void Form1_KeyPress(object sender, KeyPressEventArgs e) {
        }
        #endregion

        #region メニュー
        /// <summary>
        /// アプリケーションを終了する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 終了EToolStripMenuItem_Click(object sender, EventArgs e) {
            // Mono の Application.Exit は FormClosed を起こさず設定が保存されないため、フォームを閉じて終了する
            this.Close();
        }

        /// <summary>
        /// 一方通行壁モードに切り替える
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 一方通行UToolStripMenuItem_Click(object sender, EventArgs e) {
            // Menu commands only check the matching radio button. Its CheckedChanged handler makes
            // the mode change, so the radio panel and the draw mode cannot disagree.
            rdbURWall.Checked = true;
        }

        /// <summary>
        /// 壁の描画モードに切り替える
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 壁WToolStripMenuItem_Click(object sender, EventArgs e) {
            rdbWall.Checked = true;
        }

        /// <summary>
        /// 扉の描画モードに切り替える
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ドアDToolStripMenuItem_Click(object sender, EventArgs e) {
            rdbDoor.Checked = true;
        }

        /// <summary>
        /// 消去モードに切り替える
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 消しゴムEToolStripMenuItem_Click(object sender, EventArgs e) {
            rdbErase.Checked = true;
        }

        /// <summary>
        /// 一方通行壁モードに切り替える
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 一方通行ToolStripMenuItem_Click(object sender, EventArgs e) {
            rdbDLWall.Checked = true;
        }

        /// <summary>
        /// 一方通行ドア　モードに切り替える
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 一方通行ドアYToolStripMenuItem_Click(object sender, EventArgs e) {
            rdbURDoor.Checked = true;
        }

        /// <summary>
        /// 一方通行ドア　モードに切り替える
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 一方通行HToolStripMenuItem_Click(object sender, EventArgs e) {
            rdbDLDoor.Checked = true;
        }

        /// <summary>
        /// 文字の描画モードに切り替える
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rdbLetter_CheckedChanged(object sender, EventArgs e) {
            // Letter mode (0x11) uses mapping.TextDrawType, which is chosen through btnText.
            mapping.DrawMode = Form1.TextMode;
        }

        /// <summary>
        /// 文字の描画モードに切り替える
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void アルファベットaToolStripMenuItem_Click(object sender, EventArgs e) {
            rdbLetter.Checked = true;
        }

        /// <summary>
        /// エリアの描画モードに切り替える
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rdbArea_CheckedChanged(object sender, EventArgs e) {
            // Area mode uses mapping.AreaDrawType, which is chosen through btnArea.
            mapping.DrawMode = Form1.Area;
        }

        /// <summary>
        /// トラップの描画モードに切り替える
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rdbTrap_CheckedChanged(object sender, EventArgs e) {
            // Trap mode uses mapping.TrapDrawType, which is chosen through btnTrap.
            mapping.DrawMode = Form1.Trap;
        }

        /// <summary>
        /// 画像を保存する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmImageSave_Click(object sender, EventArgs e) {
            // The dialog starts in the user's Pictures folder, and only the chosen path is passed
            // on to SaveBitmap.
            SaveFileDialog sfd = new SaveFileDialog();

            sfd.Filter = "pngファイル (*.png)|*.png|bmpファイル (*.bmp)|*.bmp";
            sfd.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.MyPictures);

            // Errors from the dialog or from writing the bitmap are reported in a message box
            // instead of ending the program.
            try {
                DialogResult result;
                result = sfd.ShowDialog();
                if (result == DialogResult.OK) {
                    mapping.SaveBitmap(sfd.FileName);
                }
            } catch (Exception ex) {
                MessageBox.Show("Error : " + ex.Message);
            }

            // The catch does not return, so the dialog is disposed on both the success path and
            // the error path.
            sfd.Dispose();
        }

        /// <summary>
        /// エリアの描画モードに切り替える
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmArea_Click(object sender, EventArgs e) {
            rdbArea.Checked = true;
        }

        /// <summary>
        /// トラップの描画モードに切り替える
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmTrap_Click(object sender, EventArgs e) {
            rdbTrap.Checked = true;
        }

        /// <summary>
        /// マップの全編集部分を消去する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 全消去RToolStripMenuItem_Click(object sender, EventArgs e) {
            // When the shown map has unsaved changes, the user may save it first, and Cancel
            // aborts the whole clear. Yes calls mapSave and then goes on to the clear prompt
            // whatever mapSave returns.
            if (mapping.EditFlag) {
                DialogResult result = MessageBox.Show(
                    "現在のマップは変更されています。保存しますか？",
                    "確認",
                    MessageBoxButtons.YesNoCancel,
                    MessageBoxIcon.Question
                );
                if (result == DialogResult.Cancel) {
                    return;
                }
                if (result == DialogResult.Yes) {
                    mapSave();
                }
            }
            DialogResult result2 = MessageBox.Show(
                "編集内容を全消去してもよろしいですか？",
                "確認",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question
            );
            if (result2 == DialogResult.Yes) {
                // Clearing also forgets the file name, so the next single-map save asks for a
                // path. The map's title and its list entry are kept.
                mapping.Clear();
                savefile = "";
                this.Text = Form1.TITLE + " : " + mapList[choiceMap].MapTitle;
                memo.Clear();

                mp.X = 0;
                mp.Y = 0;
            }
        }

        /// <summary>
        /// Reads one .map file into a new list entry and shows it. Returns false when the file does
        /// not exist, when SetMapFileBinary rejects the bytes (after a message naming the file), or
        /// when reading throws.
        /// </summary>
        private bool dataLoad(string filename) {    //マップデータの読み込み
            if (File.Exists(filename)) {
                using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read)) {
                    try {
                        // The whole file is read in one call into a buffer sized from fs.Length.
                        byte[] buf = new byte[fs.Length];
                        fs.Read(buf, 0, buf.Length);
                        fs.Close();
                        MapFileData mfd = new MapFileData();
                        // The bytes are parsed into a fresh MapFileData, so a rejected file leaves
                        // mapList and the shown map untouched.
                        bool result = mfd.SetMapFileBinary(buf);
                        if (!result) {
                            MessageBox.Show(filename + " の読み込みに失敗");
                        } else {    //成功したら色々な変数を初期化
                            savefile = filename;
                            string title = Path.GetFileName(filename);
                            // The title is the file name without its last extension; for example,
                            // cave.v2.map gives cave.v2.
                            mfd.MapTitle = title.Substring(0, title.LastIndexOf('.'));
                            this.Text = Form1.TITLE + " : " + mfd.MapTitle;
                            // The map is appended rather than put in place of the current one, so
                            // each loaded .map adds another entry.
                            MapSelect.SelectedIndex = appendMapList(mfd);
                            // Setting SelectedIndex has let MapChange store any outgoing map's
                            // state, so choiceMap is the loaded map here; its flag is set below.
                            mapList[choiceMap].MapEditFlag = mapping.EditFlag;
                            mapping.SetAxisDisp(setting.AxisDisp);
                            mapping.SetMapData(mfd.MapData);
                            // Both the control's flag and the entry's flag start cleared, because
                            // the content matches the file just read.
                            mapping.EditFlag = false;
                            mfd.MapEditFlag = false;
                            memo.Memo = mfd.Memo;
                        }
                        return result;
                    } catch (Exception ex) {
                        MessageBox.Show("Error : " + ex.Message);
                        return false;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Opens a .map or .mpi file chosen in a dialog. A .map is appended as one more map, while
        /// an .mpi replaces the whole list, so unsaved work in every map and memo is checked before
        /// an .mpi load.
        /// </summary>
        private void tsmLoad_Click(object sender, EventArgs e) {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "マップデータ (*.map, *.mpi)|*.map;*.mpi";
            ofd.InitialDirectory = System.Windows.Forms.Application.StartupPath;

            DialogResult result;
            result = ofd.ShowDialog();
            if (result == DialogResult.OK) {
                string filename = ofd.FileName;
                // Only all-lowercase or all-uppercase extensions match. For example, a.Map falls
                // through both branches and nothing is loaded.
                if (filename.EndsWith(".map") || filename.EndsWith(".MAP")) { //.mapファイルの読み込み処理
                    if (dataLoad(filename)) {
                        savefile = filename;
                        // map_x and map_y take the loaded map's size, so later new maps and the
                        // resize dialog start from it.
                        map_x = mapping.MapWidth;
                        map_y = mapping.MapHeight;
                        mp.X = 0;
                        mp.Y = 0;
                        // The SelectedIndex assignment inside dataLoad has normally run MapChange
                        // already, so this call usually finds nothing to switch.
                        MapChange();
                        adjustSize();
                        mapping.Invalidate();
                    }
                } else if (filename.EndsWith(".mpi") || filename.EndsWith(".MPI")) {   //.mpiファイルの読み込み処理
                    //編集中なら保存する
                    bool editF = mapping.EditFlag;
                    if (!editF) {
                        for (int i = 0; i < mapList.Count; i++) {
                            if (mapList[i].MapEditFlag || mapList[i].Memo.EditFlag) {
                                editF = true;
                            }
                        }
                    }

                    if (editF) {
                        DialogResult result3 = MessageBox.Show(
                            "現在のマップは変更されています。読み込む前に保存しますか？",
                            "確認",
                            MessageBoxButtons.YesNoCancel,
                            MessageBoxIcon.Question
                        );
                        if (result3 == DialogResult.Yes) {
                            // With one map, the save goes to a .map file through mapSave. A
                            // cancelled dialog or a failed write stops the load.
                            if (mapList.Count == 1) {   //1つの時は単体ファイル保存
                                if (!mapSave()) {
                                    ofd.Dispose();
                                    return;
                                }
                            } else {    //複数の時は.mpi保存
                                // With several maps, the user picks an .mpi path, prefilled with
                                // the last one used.
                                string mapname = mpiFileName;
                                SaveFileDialog mpisfd = new SaveFileDialog();
                                if (!mapname.Equals("")) {
                                    mpisfd.FileName = mapname;
                                }
                                mpisfd.Filter = "マップデータ (*.mpi)|*.mpi";

                                DialogResult mpiResult = mpisfd.ShowDialog();
                                if (mpiResult == DialogResult.OK) {
                                    mapname = mpisfd.FileName;
                                    mpisfd.Dispose();
                                    if (!saveMpiFile(mapname)) {
                                        MessageBox.Show("ファイルの保存に失敗しました", "保存失敗", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                        ofd.Dispose();
                                        return;
                                    }
                                } else {
                                    mpisfd.Dispose();
                                    ofd.Dispose();
                                    return;
                                }
                            }
                        } else if (result3 == DialogResult.Cancel) {
                            ofd.Dispose();
                            return;
                        }
                    }

                    // The load runs after No or a finished save. Cancel, a cancelled save dialog
                    // or a failed save keeps the open maps.
                    if (loadMpiFile(filename)) {
                        // loadMpiFile has already rebuilt mapList and the combo items, so the
                        // control is pointed at the first map here.
                        mapping.SetAxisDisp(setting.AxisDisp);
                        mapping.SetMapData(mapList[0].MapData);
                        memo.Memo = mapList[0].Memo;
                        MapSelect.SelectedIndex = 0;
                        this.Text = Form1.TITLE + " : " + mapList[0].MapTitle;
                        adjustSize();
                    }
                }
            }
            // The early returns above each dispose ofd themselves, because this final Dispose is
            // reached only on the normal path.
            ofd.Dispose();
        }

        /// <summary>
        /// Writes the selected map and its memo to savefile as a .map, clears the edit flags and
        /// fills in a missing title. Any exception is shown and returns false. The caller must set
        /// savefile first.
        /// </summary>
        private bool dataSave() {   //マップデータの保存
            try {
                // FileMode.Create replaces any existing file at savefile.
                using (FileStream fs = new FileStream(savefile, FileMode.Create)) {
                    // memo.SaveMemo runs before the binary is built, the same order used before
                    // the .mpi and HTML writes.
                    memo.SaveMemo();
                    MapFileData mfd = mapList[choiceMap];
                    byte[] buffer = mfd.GetMapFileBinary();
                    fs.Write(buffer, 0, buffer.Length);
                    fs.Close();
                    mfd.MapEditFlag = false;
                    mapping.EditFlag = false;
                    // A map that still has no title gets the file name minus its extension, the
                    // same rule dataLoad uses.
                    if (mapList[choiceMap].MapTitle.Equals("")) {
                        string title = Path.GetFileName(savefile);
                        mapList[choiceMap].MapTitle = title.Substring(0, title.LastIndexOf("."));
                    }
                    this.Text = Form1.TITLE + " : " + mapList[choiceMap].MapTitle;
                    return true;
                }
            } catch (Exception ex) {
                MessageBox.Show("Error : " + ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Save picks the format by list size. One map goes to a .map through mapSave; several maps
        /// go together into an .mpi after a dialog that always appears, prefilled with mpiFileName.
        /// </summary>
        private void tsmSave_Click(object sender, EventArgs e) {
            if (mapList.Count == 1) {   //1つの時は単体ファイル保存
                mapSave();
            } else {    //複数の時は.mpi保存
                string mapname = mpiFileName;
                SaveFileDialog sfd = new SaveFileDialog();
                if (!mapname.Equals("")) {
                    sfd.FileName = mapname;
                }
                sfd.Filter = "マップデータ (*.mpi)|*.mpi";

                DialogResult result4 = sfd.ShowDialog();
                if (result4 == DialogResult.OK) {
                    mapname = sfd.FileName;
                    sfd.Dispose();
                } else {
                    sfd.Dispose();
                    return;
                }
                // A failed write only shows a message. The edit flags stay set, because
                // saveMpiFile clears them only after a completed write.
                if (!saveMpiFile(mapname)) {
                    MessageBox.Show("ファイルの保存に失敗しました", "保存失敗", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Always asks for a path and writes only the selected map as a .map, even when several
        /// maps are open. The chosen path becomes savefile for later mapSave calls.
        /// </summary>
        private void tsmSaveAs_Click(object sender, EventArgs e) {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "マップデータ (*.map)|*.map";

            // The suggested name sits in the program folder; for example, a map titled floor1 is
            // suggested as floor1.map there.
            sfd.FileName = System.Windows.Forms.Application.StartupPath + "\\" + mapList[choiceMap].MapTitle + ".map";

            DialogResult result;
            result = sfd.ShowDialog();

            if (result == DialogResult.OK) {
                savefile = sfd.FileName;
                sfd.Dispose();
            } else {
                sfd.Dispose();
                return;
            }
            dataSave();
        }

        private void プレビューPToolStripMenuItem_Click(object sender, EventArgs e) {
        }

        /// <summary>
        /// Discards every open map and starts one new map. The optional save covers only the shown
        /// map, through mapSave, and a second confirmation guards the discard.
        /// </summary>
        private void tsmNew_Click(object sender, EventArgs e) {
            if (mapping.EditFlag) {
                DialogResult result = MessageBox.Show(
                    "現在のマップは変更されています。保存しますか？",
                    "確認",
                    MessageBoxButtons.YesNoCancel,
                    MessageBoxIcon.Question
                );
                if (result == DialogResult.Cancel) {
                    return;
                }
                if (result == DialogResult.Yes) {
                    mapSave();
                }
            }

            DialogResult result2 = MessageBox.Show(
                "編集中のマップはすべて破棄されます。よろしいですか？",
                "確認",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question
            );
            if (result2 == DialogResult.Yes) {
                // The list, the combo items and choiceMap are reset together, so their indexes
                // stay aligned before the first append.
                mapList.Clear();
                MapSelect.Items.Clear();
                choiceMap = 0;
                savefile = "";

                // The new-map dialog gets this form as its parent. The map below is sized from
                // map_x and map_y, read after the dialog closes, not from the dialog's X and Y.
                Form_newMap newmap = new Form_newMap();
                newmap.parent = this;
                newmap.Mode = (int)D_Mode.NewMap;
                newmap.CellSize = Math.Min(mapping.MapWidth, mapping.MapHeight);
                newmap.X = mapping.MapWidth;
                newmap.Y = mapping.MapHeight;
                newmap.InitForm();
                newmap.StartPosition = FormStartPosition.CenterParent;
                newmap.ShowDialog();
                newmap.Dispose();

                MapData md = new MapData();
                md.SetMap(map_x, map_y);
                md.UndoLimit = setting.UndoLimit;
                mapping.SetAxisDisp(setting.AxisDisp);
                mapping.SetMapData(md);
                adjustSize();

                mp.X = 0;
                mp.Y = 0;           //プレビューのデータを初期化

                // SaveMemo runs while the window still holds the outgoing memo, before memo.Memo
                // is replaced below.
                memo.SaveMemo();
                MapFileData mfd = new MapFileData();
                mfd.SetMapData(mapping.GetMapData());
                Memo m = new Memo();
                mfd.SetMemo(m);
                memo.Memo = m;
                // The list is empty, so the new entry gets index 0. choiceMap is also 0, so
                // MapChange does not reload it.
                MapSelect.SelectedIndex = appendMapList(mfd);
                this.Text = Form1.TITLE + " : " + mfd.MapTitle;
            }
        }

        /// <summary>
        /// Runs after FormClosing has let the close go ahead. It saves the settings, then closes
        /// and disposes the preview and memo windows.
        /// </summary>
        private void Form1_FormClosed(object sender, FormClosedEventArgs e) {
            //設定情報の保存
            if (!setting.SaveSetting()) {
                MessageBox.Show("Error Setting save");
            }

            // Close is called only on a visible window, while Dispose runs in every case.
            if (mp.Visible) {
                mp.Close();
            }
            mp.Dispose();
            if (memo.Visible) {
                memo.Close();
            }
            memo.Dispose();
        }

        /// <summary>
        /// A hidden preview is replaced by a new instance built from the current map, the settings
        /// and the stored start position. A visible preview is only brought to the front.
        /// </summary>
        private void プレビュー実行EToolStripMenuItem_Click(object sender, EventArgs e) {
            if (!mp.Visible) {
                mp = new mapPreview();
                // The new preview is owned by this form, so it stays above the form and closes
                // with it.
                this.AddOwnedForm(mp);
                mp.IgnoreWall = toolStripMenuItem1.Checked;
                mp.Map = mapping.GetMapData();
                mp.Origin = setting.Origin;
                mp.ParentMapForm = this;
                mp.InitMapPreview();
                // The preview starts at the position last chosen in the preview position dialog,
                // or (0,0) if none was chosen.
                mp.X = this.preview_x;
                mp.Y = this.preview_y;
                mp.StartPosition = FormStartPosition.CenterParent;
                mp.Show();
                mp.Activate();
            } else {
                mp.Activate();
            }
        }

        /// <summary>
        /// The item toggles its own check mark (CheckOnClick). An open preview picks up the new
        /// value at once, and a later launch reads it in the launch handler.
        /// </summary>
        private void toolStripMenuItem1_Click(object sender, EventArgs e) {
            if (mp.Visible) {
                mp.IgnoreWall = toolStripMenuItem1.Checked;
            }
        }

        /// <summary>
        /// Runs when the memo menu is clicked open and syncs the three font check marks to
        /// memo.FontSize. A size other than 9, 12 or 16 clears all three.
        /// </summary>
        private void メモMToolStripMenuItem_Click(object sender, EventArgs e) {
            if (memo.FontSize == 9.0f) {
                tsmFontSmall.Checked = true;
                tsmFontMiddle.Checked = false;
                tsmFontLarge.Checked = false;
            } else if (memo.FontSize == 12.0f) {
                tsmFontSmall.Checked = false;
                tsmFontMiddle.Checked = true;
                tsmFontLarge.Checked = false;
            } else if (memo.FontSize == 16.0f) {
                tsmFontSmall.Checked = false;
                tsmFontMiddle.Checked = false;
                tsmFontLarge.Checked = true;
            } else {
                tsmFontSmall.Checked = false;
                tsmFontMiddle.Checked = false;
                tsmFontLarge.Checked = false;
            }
        }

        /// <summary>
        /// Shows the memo window below the main form, or focuses it if it is already visible. In
        /// both cases the window gets the mapping control's icon list, cast to List&lt;Point&gt;.
        /// </summary>
        private void メモ画面の表示ToolStripMenuItem_Click(object sender, EventArgs e) {
            if (!memo.Visible) {    //表示していなかったら表示
                memo.Show();
                // Left lines up with the map area and is never left of screen x 0. Top sits under
                // the form but is pulled up so the memo fits the primary screen; for example, form
                // top 100, form height 400, screen height 768 and memo height 300 give min(500,
                // 468) = 468.
                memo.Left = Math.Max(this.Left + mapping.Left, 0);
                memo.Top = Math.Min(this.Top + this.Height, System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height - memo.Height);
                memo.IconList = (List<Point>)mapping.IconList;
                memo.Activate();
            } else {                //表示していたらフォーカスを移す
                memo.IconList = (List<Point>)mapping.IconList;
                memo.Activate();
            }
        }
        #endregion

        #region その他関数
        /// <summary>
        /// Grows the form to fit the mapping control plus a margin of 20 px on the right and 36 px
        /// at the bottom, never going below the size recorded at load. For example, a control at
        /// left 103 with width 600 needs 103 + 600 + 20 = 723 px.
        /// </summary>
        private void adjustSize() {
            this.Width = Math.Max(default_width, mapping.Left + mapping.Width + 20);
            this.Height = Math.Max(default_height, mapping.Top + mapping.Height + 36);
        }

        #region D&D系メソッド
        /// <summary>
        /// Every drag is accepted with any effect; the file type is checked only on drop.
        /// </summary>
        private void Form1_DragEnter(object sender, DragEventArgs e) {
            e.Effect = DragDropEffects.All;
        }

        /// <summary>
        /// Accepts one dropped file and opens it through fileOpen; several files are refused with a
        /// message.
        /// </summary>
        private void Form1_DragDrop(object sender, DragEventArgs e) {
            if (e.Data.GetDataPresent(DataFormats.FileDrop)) {
                String[] fileNames = (String[])e.Data.GetData(DataFormats.FileDrop); 
                if (fileNames.Length == 1) {
                    if (fileOpen(fileNames[0])) {
                        // MapChange and the redraw run only after a successful open, while
                        // this.Invalidate runs either way.
                        MapChange();
                        adjustSize();
                        mapping.Invalidate();
                    }
                    this.Invalidate();
                } else {
                    MessageBox.Show("複数ファイルのドロップには対応していません", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        #endregion

        #region 各種読込系メソッド
        /// <summary>
        /// Routes a path by its text after the last dot: map goes to dataLoad, mpi goes to
        /// loadMpiFile, and anything else is refused. Each failure shows its own message and
        /// returns false. The comparison is exact, so .MAP or .Mpi count as an invalid format here.
        /// </summary>
        private bool fileOpen(string filename) {
            // With no dot, LastIndexOf returns -1, so the whole path is compared with map and mpi.
            string ex = filename.Substring(filename.LastIndexOf('.') + 1);
            if (ex.Equals("map")) { //.mapファイルの読み込み処理
                if (!dataLoad(filename)) {
                    MessageBox.Show("ファイルの読み込みに失敗しました", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            } else if (ex.Equals("mpi")) {   //.mpiファイルの読み込み処理
                if (!loadMpiFile(filename)) {
                    MessageBox.Show("ファイルの読み込みに失敗しました", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            } else {
                MessageBox.Show("ファイルの形式が不正です", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            return true;
        }
        #endregion

        /// <summary>
        /// マス上のマウス操作があった際に(x,y)の更新および、
        /// アイコンの選択画面のラベル描画の更新を行う
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void timer1_Tick(object sender, EventArgs e) {
            // The label and the undo/redo items refresh only while this form is active, so a
            // focused preview or memo window pauses them. The icon previews below update either
            // way.
            if (Form1.ActiveForm == this) {
                if (!mousePoint.Equals(mapping.MousePoint)) {
                    mousePoint = mapping.MousePoint;
                    // {0,2} right-aligns each value to width 2; for example, cell (3,12) prints as
                    // ( 3,12).
                    lblPoint.Text = String.Format("(x,y) = ({0,2},{1,2})", mousePoint.X, mousePoint.Y);
                }

                smiUndo.Enabled = mapping.CanUndo;
                smiRedo.Enabled = mapping.CanRedo;
            }

            // Only the tool whose radio button is checked refreshes its preview. The cached types
            // start at 0, so while the current type is 0 the button keeps no image until the type
            // changes.
            if (rdbArea.Checked) {
                if (areaDrawing != mapping.AreaDrawType) {
                    areaDrawing = mapping.AreaDrawType;
                    if (btnArea.BackgroundImage != null) {
                        btnArea.BackgroundImage.Dispose();
                    }
                    btnArea.BackgroundImage = areaIcon[areaDrawing];
                }
            }

            if (rdbTrap.Checked) {
                if (trapDrawing != mapping.TrapDrawType) {
                    trapDrawing = mapping.TrapDrawType;
                    if (btnTrap.BackgroundImage != null) {
                        btnTrap.BackgroundImage.Dispose();
                    }
                    // Trap types sit 0x10 above their icon index; for example, TrapDrawType 0x12
                    // shows trapIcon[2].
                    btnTrap.BackgroundImage = trapIcon[trapDrawing - 0x10];
                }
            }

            if (rdbLetter.Checked) {
                if (textDrawing != mapping.TextDrawType) {
                    textDrawing = mapping.TextDrawType;
                    // The character preview is drawn into a fresh 16x16 bitmap matching the button
                    // size. The type is cast straight to a char, so 0x41 draws A, in 13 pt bold
                    // sea green offset by (-1,-1).
                    Bitmap bmp = new Bitmap(16, 16);
                    Graphics g = Graphics.FromImage(bmp);
                    char ch = (char)textDrawing;
                    Font font = new Font(setting.MapFontType, 13, FontStyle.Bold);
                    SolidBrush brush = new SolidBrush(Color.SeaGreen);
                    g.DrawString(ch.ToString(), font, brush, -1, -1);
                    font.Dispose();
                    brush.Dispose();
                    if (btnText.BackgroundImage != null) {
                        btnText.BackgroundImage.Dispose();
                    }
                    // The bitmap becomes the button's image and is disposed on the next change;
                    // only the Graphics object is disposed here.
                    btnText.BackgroundImage = bmp;
                    g.Dispose();
                }
            }
        }

        /// <summary>
        /// 編集エリアの描画エリアを編集する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnArea_Click(object sender, EventArgs e) {
            // Selects area mode, opens the choice dialog at the current type and writes back
            // whatever ChoiceItem holds after the dialog closes, however it was closed.
            rdbArea.Checked = true;
            Form_ChoiceDialog cd = new Form_ChoiceDialog();
            cd.ChoiceMode = Form_ChoiceDialog.AREA;
            cd.Icons = this.areaIcon;
            cd.ChoiceItem = mapping.AreaDrawType;
            cd.StartPosition = FormStartPosition.CenterParent;
            cd.MapFontType = setting.MapFontType;
            cd.ShowDialog();
            mapping.AreaDrawType = cd.ChoiceItem;
            cd.Dispose();
            rdbArea.Focus();
        }

        /// <summary>
        /// 編集エリアの描画アイコンを編集する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnTrap_Click(object sender, EventArgs e) {
            // Same flow as the area button, for trap icons, starting from mapping.TrapDrawType.
            rdbTrap.Checked = true;
            Form_ChoiceDialog cd = new Form_ChoiceDialog();
            cd.ChoiceMode = Form_ChoiceDialog.TRAP;
            cd.Icons = this.trapIcon;
            cd.ChoiceItem = mapping.TrapDrawType;
            cd.StartPosition = FormStartPosition.CenterParent;
            cd.MapFontType = setting.MapFontType;
            cd.ShowDialog();
            mapping.TrapDrawType = cd.ChoiceItem;
            cd.Dispose();
            rdbTrap.Focus();
        }

        /// <summary>
        /// 編集エリアの描画文字を選択する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnText_Click(object sender, EventArgs e) {
            // Same flow for characters; in character mode the dialog gets no icon list.
            rdbLetter.Checked = true;
            Form_ChoiceDialog cd = new Form_ChoiceDialog();
            cd.ChoiceMode = Form_ChoiceDialog.CHAR_ICON;
            cd.ChoiceItem = mapping.TextDrawType;
            cd.StartPosition = FormStartPosition.CenterParent;
            cd.MapFontType = setting.MapFontType;
            cd.ShowDialog();
            mapping.TextDrawType = cd.ChoiceItem;
            cd.Dispose();
            rdbLetter.Focus();
        }

        private void toolStripMenuItem2_Click(object sender, EventArgs e) {

        }

        /// <summary>
        /// 一つ前に戻る
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void smiUndo_Click(object sender, EventArgs e) {
            // Only the undo item is refreshed here. The redo item follows on the next timer tick
            // while this form is active.
            mapping.Undo();
            smiUndo.Enabled = mapping.CanUndo;
        }

        /// <summary>
        /// 一つ先に進む
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void smiRedo_Click(object sender, EventArgs e) {
            // Counterpart of undo; the undo item catches up on the next timer tick.
            mapping.Redo();
            smiRedo.Enabled = mapping.CanRedo;
        }

        /// <summary>
        /// 方眼を小（16×16）にする
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmCellSmall_Click(object sender, EventArgs e) {
            // Holding Shift while choosing picks half the size, 8 instead of 16. The size menu's
            // check refresh only recognizes 16, 20 and 24, so a halved size leaves no item checked
            // there.
            mapping.CellSize = ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)? 8 : 16;
            // Stored in the settings, which Form1_Load reapplies at startup after SaveSetting
            // wrote them on close.
            setting.CellSize = mapping.CellSize;
            tsmCellSmall.Checked = true;
            tsmCellMedium.Checked = false;
            tsmCellLarge.Checked = false;
            adjustSize();
        }

        /// <summary>
        /// 方眼を中（20×20）にする
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmCellMedium_Click(object sender, EventArgs e) {
            mapping.CellSize = ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)? 10 : 20;
            setting.CellSize = mapping.CellSize;
            tsmCellSmall.Checked = false;
            tsmCellMedium.Checked = true;
            tsmCellLarge.Checked = false;
            adjustSize();
        }

        /// <summary>
        /// 方眼を大（24×24）にする
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmCellLarge_Click(object sender, EventArgs e) {
            mapping.CellSize = ((Control.ModifierKeys & Keys.Shift) == Keys.Shift)? 12 : 24;
            setting.CellSize = mapping.CellSize;
            tsmCellSmall.Checked = false;
            tsmCellMedium.Checked = false;
            tsmCellLarge.Checked = true;
            adjustSize();
        }

        /// <summary>
        /// シフトダイアログを出して、シフトする
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tsmShift_Click(object sender, EventArgs e) {
            // Asks for an offset and shifts the map by it. A result of (0,0) skips the Shift call.
            Form_newMap d = new Form_newMap();
            d.Mode = (int)D_Mode.Shift;
            d.CellSize = 0;
            d.InitForm();
            d.StartPosition = FormStartPosition.CenterParent;
            d.ShowDialog();
            if (d.X != 0 || d.Y != 0) {
                mapping.Shift(d.X, d.Y);
            }
            d.Dispose();
        }

        private void Form1_Activated(object sender, EventArgs e) {
        }

        /// <summary>
        /// Lets the user pick the preview start cell, limited to width-1 and height-1 (for example
        /// 19 on a 20-wide map), starting from the current preview's position.
        /// </summary>
        private void tsmSetPreview_Click(object sender, EventArgs e) {
            Form_newMap d = new Form_newMap();
            d.Mode = (int)D_Mode.Preview;
            d.Limit_X = mapping.MapWidth - 1;
            d.Limit_Y = mapping.MapHeight - 1;
            d.X = mp.X;
            d.Y = mp.Y;
            d.InitForm();
            d.StartPosition = FormStartPosition.CenterParent;
            d.ShowDialog();
            // The result goes to the current preview and also to preview_x and preview_y, which a
            // newly launched preview reads.
            mp.X = d.X;
            mp.Y = d.Y;
            this.preview_x = d.X;
            this.preview_y = d.Y;
            d.Dispose();
        }

        private bool mapSave() {    //マップを1つ保存する
            // The save dialog appears only when no file is known yet. Otherwise the map is written
            // straight back to savefile. A cancelled dialog or a failed write returns false.
            if (String.Empty.Equals(savefile)) {
                SaveFileDialog sfd = new SaveFileDialog();
                sfd.Filter = "マップデータ (*.map)|*.map";
                sfd.InitialDirectory = System.Windows.Forms.Application.StartupPath;
                // The suggested name is filled in only when the map has a title; otherwise the
                // dialog opens in the program folder with no name.
                if (!mapList[choiceMap].MapTitle.Equals("")) {
                    sfd.FileName = System.Windows.Forms.Application.StartupPath + "\\" + mapList[choiceMap].MapTitle + ".map";
                }
                DialogResult result;
                result = sfd.ShowDialog();
                if (result == DialogResult.OK) {
                    savefile = sfd.FileName;
                    sfd.Dispose();
                } else {
                    sfd.Dispose();
                    return false;
                }
            }
            return dataSave();
        }

        /// <summary>
        /// Hands a bitmap of the current map and its title to the posting dialog; nothing is read
        /// back from the dialog.
        /// </summary>
        private void tsmTwitPic_Click(object sender, EventArgs e) {
            TwitDialog tweet = new TwitDialog();
            tweet.Bmp = mapping.GetMapBitmap();
            tweet.Title = mapList[choiceMap].MapTitle;
            tweet.StartPosition = FormStartPosition.CenterParent;

            tweet.ShowDialog();
            
            tweet.Dispose();
        }

        /// <summary>
        /// Offers map_x and map_y as defaults. Both results must be positive or nothing changes; on
        /// success map_x and map_y remember the new size.
        /// </summary>
        private void tsmResize_Click(object sender, EventArgs e) {
            Form_newMap d = new Form_newMap();
            d.X = map_x;
            d.Y = map_y;
            d.Mode = (int)D_Mode.Resize;
            d.CellSize = 0;
            d.InitForm();
            d.StartPosition = FormStartPosition.CenterParent;
            d.ShowDialog();
            if (d.X > 0 && d.Y > 0) {
                this.map_x = d.X;
                this.map_y = d.Y;
                mapping.ResizeMap(d.X, d.Y);
                adjustSize();
            }
            d.Dispose();
        }

        /// <summary>
        /// Replaces the shown map's walls with a generated maze of the same size. After the save
        /// prompt and a confirmation, the map is cleared, the file name forgotten and the memo
        /// emptied before generating.
        /// </summary>
        private void tsmRandMap_Click(object sender, EventArgs e) {
            if (mapping.EditFlag) {
                DialogResult result = MessageBox.Show(
                    "現在のマップは変更されています。保存しますか？",
                    "確認",
                    MessageBoxButtons.YesNoCancel,
                    MessageBoxIcon.Question
                );
                if (result == DialogResult.Cancel) {
                    return;
                }
                if (result == DialogResult.Yes) {
                    mapSave();
                }
            }
            DialogResult result2 = MessageBox.Show(
                "編集内容を全消去してもよろしいですか？",
                "確認",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Question
            );

            if (result2 == DialogResult.Yes) {
                savefile = "";
                memo.Clear();
                this.Text = Form1.TITLE + " : " + mapList[choiceMap].MapTitle;

                mapping.Clear();
                // The generator is built from the current cell dimensions. CompleteFlag is set
                // only if the user agrees to the prompt, which warns that generation can take
                // longer.
                RandomMaze random = new RandomMaze(mapping.MapWidth, mapping.MapHeight);
                DialogResult result3 = MessageBox.Show(
                    "完全な迷路にしますか？(生成に時間がかかる場合があります)",
                    "確認",
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Question
                );
                if (result3 == DialogResult.Yes) {
                    random.CompleteFlag = true;
                }
                // The generator's wall data replaces the control's walls as a whole, the preview
                // position goes back to (0,0), and Draw refreshes the display.
                mapping.Wall = random.GetRandomMaze();
                mp.X = 0;
                mp.Y = 0;
                mapping.Draw();
            }
        }

        /// <summary>
        /// Decides whether the close goes ahead. Unsaved work anywhere in the list prompts once.
        /// Yes saves by the same one-map or .mpi rule as the Save menu.
        /// </summary>
        private void Form1_FormClosing(object sender, FormClosingEventArgs e) {
            bool editF = mapping.EditFlag;
            // The loop runs only when the shown map is unmodified, and then looks at every entry's
            // map and memo flags.
            if (!editF) {
                for (int i = 0; i < mapList.Count; i++) {
                    if (mapList[i].MapEditFlag || mapList[i].Memo.EditFlag) {
                        editF = true;
                    }
                }
            }

            if (editF) {
                DialogResult result3 = MessageBox.Show(
                    "現在のマップは変更されています。保存しますか？",
                    "確認",
                    MessageBoxButtons.YesNoCancel,
                    MessageBoxIcon.Question
                );
                if (result3 == DialogResult.Yes) {
                    if (mapList.Count == 1) {   //1つの時は単体ファイル保存
                        // A cancelled save dialog or a failed save keeps the form open.
                        if (!mapSave()) {
                            e.Cancel = true;
                        }
                    } else {    //複数の時は.mpi保存
                        string mapname = mpiFileName;
                        SaveFileDialog mpisfd = new SaveFileDialog();
                        if (!mapname.Equals("")) {
                            mpisfd.FileName = mapname;
                        }
                        mpisfd.Filter = "マップデータ (*.mpi)|*.mpi";

                        DialogResult mpiResult = mpisfd.ShowDialog();
                        if (mpiResult == DialogResult.OK) {
                            mapname = mpisfd.FileName;
                            mpisfd.Dispose();
                        } else {
                            mpisfd.Dispose();
                            // Cancelling the .mpi save dialog keeps the form open.
                            e.Cancel = true;
                            return;
                        }
                        if (!saveMpiFile(mapname)) {
                            MessageBox.Show("ファイルの保存に失敗しました", "保存失敗", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            e.Cancel = true;
                            return;
                        }
                    }
                } else if (result3 == DialogResult.Cancel) {
                    // Cancel keeps the form open. Answering No closes it and discards the changes.
                    e.Cancel = true;
                }
            }
        }
        #endregion

        /// <summary>
        /// Toggles the guide by inverting the current check, then copies the control's flag back
        /// into the check.
        /// </summary>
        private void tsmGuide_Click(object sender, EventArgs e) {
            mapping.DrawGuideFlag = tsmGuide.Checked ? false : true;
            tsmGuide.Checked = mapping.DrawGuideFlag;
        }

        private void tsmFontSmall_Click(object sender, EventArgs e) {
            // Font sizes go to the settings so the choice is restored at startup. The check marks
            // are set by hand here.
            memo.FontSize = 9f;
            setting.MemoFontSize = memo.FontSize;
            tsmFontSmall.Checked = true;
            tsmFontMiddle.Checked = false;
            tsmFontLarge.Checked = false;
        }

        private void tsmFontMiddle_Click(object sender, EventArgs e) {
            memo.FontSize = 12f;
            setting.MemoFontSize = memo.FontSize;
            tsmFontSmall.Checked = false;
            tsmFontMiddle.Checked = true;
            tsmFontLarge.Checked = false;
        }

        private void tsmFontLarge_Click(object sender, EventArgs e) {
            memo.FontSize = 16f;
            setting.MemoFontSize = memo.FontSize;
            tsmFontSmall.Checked = false;
            tsmFontMiddle.Checked = false;
            tsmFontLarge.Checked = true;
        }

        /// <summary>
        /// Writes every map into one file: the UTF-16 header, one byte holding the map count, then
        /// each entry's GetMpiFileBinary in list order. On success it clears all edit flags and
        /// remembers the path; any exception returns false without a message.
        /// </summary>
        private bool saveMpiFile(String filename) {
            List<byte> bufList = new List<byte>();
            try {
                using (FileStream fs = new FileStream(filename, FileMode.Create)) {
                    memo.SaveMemo();

                    bufList.AddRange(Encoding.Unicode.GetBytes(Form1.MPI_HEADER));
                    // The count fits in one byte because appendMapList stops at 255 maps; for
                    // example, 3 maps write the byte 0x03.
                    bufList.Add((byte)mapList.Count);
                    for (int i = 0; i < mapList.Count; i++) {
                        bufList.AddRange(mapList[i].GetMpiFileBinary());
                    }

                    fs.Write(bufList.ToArray(), 0, bufList.Count);
                    fs.Close();
                    fs.Dispose();
                    // The edit flags are cleared only once the file is written.
                    for (int i = 0; i < mapList.Count; i++) {
                        mapList[i].MapEditFlag = false;
                        mapList[i].Memo.EditFlag = false;
                    }

                    mpiFileName = filename;
                    mapping.EditFlag = false;
                    return true;
                }
            } catch {
                return false;
            }
        }

        /// <summary>
        /// Reads an .mpi file. Only if the header matches and every map parses does it replace
        /// mapList and the combo items with the file's maps and select the first. A mismatch, a
        /// parse failure, a count of zero or an exception returns false and leaves the open maps as
        /// they were.
        /// </summary>
        private bool loadMpiFile(string filename) {
            if (File.Exists(filename)) {    //ファイルの存在チェック
                using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read)) {
                    try {   //Listにファイルを読み込む
                        byte[] buf = new byte[fs.Length];
                        fs.Read(buf, 0, buf.Length);
                        fs.Close();
                        fs.Dispose();
                        byte[] mpi = Encoding.Unicode.GetBytes(Form1.MPI_HEADER);
                        // The header is compared byte by byte over 18 bytes, the 9-character name
                        // in UTF-16. A file shorter than that makes Array.Copy throw, and the
                        // catch turns that into false.
                        byte[] temp = new byte[mpi.Length];
                        Array.Copy(buf, 0, temp, 0, temp.Length);
                        for (int i = 0; i < temp.Length; i++) {
                            if (mpi[i] != temp[i]) {
                                return false;
                            }
                        }
                        // The count byte sits right after the header at offset 18, and the first
                        // map starts at offset 19. For example, a count of 2 means two
                        // SetMpiFileBinary calls.
                        int mapNum = buf[temp.Length];
                        int index = temp.Length + 1;
                        List<MapFileData> mfdList = new List<MapFileData>();
                        for (int i = 0; i < mapNum; i++) {
                            MapFileData mfd = new MapFileData();
                            // index is passed by ref, so each call starts reading where the
                            // previous map ended.
                            if (!mfd.SetMpiFileBinary(buf, ref index)) {
                                return false;
                            }
                            mfdList.Add(mfd);
                        }
                        // A count of 0 parses to an empty list and is treated as a failure, so the
                        // current maps stay.
                        if (mfdList.Count > 0) {
                            mapList.Clear();
                            MapSelect.Items.Clear();
                            for (int i = 0; i < mfdList.Count; i++) {
                                // Each entry goes through appendMapList, which gives an untitled
                                // map a default title and adds its combo item.
                                appendMapList(mfdList[i]);
                            }
                            // Selecting 0 runs MapChange, which sees no switch if choiceMap was
                            // already 0. Callers such as the Load menu therefore also load
                            // mapList[0] into the control after a successful call.
                            MapSelect.SelectedIndex = 0;
                            mpiFileName = filename;
                            mapping.EditFlag = false;
                            return true;
                        } else {
                            return false;
                        }
                    } catch {
                        return false;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Same dialog and save flow as the multi-map branch of the Save menu, for any list size.
        /// The designer keeps this item disabled and hidden.
        /// </summary>
        private void tsmSaveMPI_Click(object sender, EventArgs e) {
            string mapname = mpiFileName;
            SaveFileDialog sfd = new SaveFileDialog();
            if (!mapname.Equals("")) {
                sfd.FileName = mapname;
            }
            sfd.Filter = "マップデータ (*.mpi)|*.mpi";

            DialogResult result = sfd.ShowDialog();
            if (result == DialogResult.OK) {
                mapname = sfd.FileName;
                sfd.Dispose();
            } else {
                sfd.Dispose();
                return;
            }
            if (!saveMpiFile(mapname)) {
                MessageBox.Show("ファイルの保存に失敗しました", "保存失敗", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private int appendMapList(MapFileData mfd) {
            // The list holds at most 255 maps, the most that the .mpi count byte stores. When the
            // list is full, the method returns -1 instead of an index. Callers assign that value
            // directly to SelectedIndex.
            if (mapList.Count >= 0xFF) {
                MessageBox.Show("これ以上マップを追加できません", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return -1;
            }
            // The new index equals the count before adding; for example, with 2 maps it returns 2,
            // and an untitled map gets a title built from that index, such as マップ2.
            int index = mapList.Count;
            if (String.Empty.Equals(mfd.MapTitle)) {
                mfd.MapTitle = String.Format("マップ{0}", index);
            }
            this.mapList.Add(mfd);

            // If the combo already holds an item at this index, that item is replaced; otherwise
            // one is added. Either way, combo item i matches mapList[i].
            if (index < MapSelect.Items.Count) {
                MapSelect.Items.RemoveAt(index);
                MapSelect.Items.Insert(index, mfd.MapTitle);
            } else {
                MapSelect.Items.Add(mfd.MapTitle);
            }
            return index;
        }

        /// <summary>
        /// Every SelectedIndex assignment in this form reaches MapChange through this handler.
        /// </summary>
        private void MapSelect_SelectedIndexChanged(object sender, EventArgs e) {
            MapChange();
        }

        /// <summary>
        /// Switches the control to the map selected in MapSelect. It stores the outgoing map's edit
        /// flag and memo, loads the new map with its own flag and memo, reinitializes the preview
        /// and updates the title. choiceMap is updated even when the new index is out of range, for
        /// example -1 when nothing is selected.
        /// </summary>
        private void MapChange() {
            int ch = MapSelect.SelectedIndex;
            if (choiceMap != ch) {
                if (ch >= 0 && ch < mapList.Count) {
                    // The outgoing state is stored only while choiceMap still names a combo item.
                    // After the last map is deleted (for example choiceMap 2 with 2 items left),
                    // this step is skipped and no removed slot is written.
                    if (choiceMap >= 0 && choiceMap < MapSelect.Items.Count) {
                        mapList[choiceMap].MapEditFlag = mapping.EditFlag;
                        memo.SaveMemo();
                        mapping.SetAxisDisp(setting.AxisDisp);
                    }
                    mapping.SetMapData(mapList[ch].MapData);
                    // The edit flag comes from the entry, so switching maps neither marks a map as
                    // edited nor clears its flag.
                    mapping.EditFlag = mapList[ch].MapEditFlag;
                    mapping.MapFontType = setting.MapFontType;
                    mapping.Draw();
                    memo.Memo = mapList[ch].Memo;
                    mp.InitMapPreview();
                    this.Text = Form1.TITLE + " : " + mapList[ch].MapTitle;
                    adjustSize();
                }                
                choiceMap = ch;
            }
        }

        /// <summary>
        /// The combo's text is editable. When focus leaves and the text differs from the selected
        /// map's title, the text becomes the new title, the map is marked edited and its combo item
        /// is replaced.
        /// </summary>
        private void MapSelect_Leave(object sender, EventArgs e) {
            if (!String.Equals(mapList[choiceMap].MapTitle, MapSelect.Text)) {
                mapList[choiceMap].MapTitle = MapSelect.Text;
                mapList[choiceMap].MapEditFlag = true;
                MapSelect.Items.RemoveAt(choiceMap);
                MapSelect.Items.Insert(choiceMap, mapList[choiceMap].MapTitle);
                this.Text = Form1.TITLE + " : " + mapList[choiceMap].MapTitle;
            }
        }

        /// <summary>
        /// Runs when the cell-size menu is clicked open and checks the item matching
        /// mapping.CellSize. The halved sizes 8, 10 and 12 match none of them.
        /// </summary>
        private void toolStripMenuItem3_Click(object sender, EventArgs e) {
            switch (mapping.CellSize) {
                case 16:
                    tsmCellSmall.Checked = true;
                    tsmCellMedium.Checked = false;
                    tsmCellLarge.Checked = false;
                    break;
                case 20:
                    tsmCellSmall.Checked = false;
                    tsmCellMedium.Checked = true;
                    tsmCellLarge.Checked = false;
                    break;
                case 24:
                    tsmCellSmall.Checked = false;
                    tsmCellMedium.Checked = false;
                    tsmCellLarge.Checked = true;
                    break;
                default:
                    tsmCellSmall.Checked = false;
                    tsmCellMedium.Checked = false;
                    tsmCellLarge.Checked = false;
                    break;
            }
        }

        /// <summary>
        /// The dialog edits the settings object. On OK, the new values go to the control, the
        /// preview and the undo limit of every open map. A changed default size is applied to the
        /// shown map only if the user agrees.
        /// </summary>
        private void tsmSetting_Click(object sender, EventArgs e) {
            Form_Setting d = new Form_Setting();
            d.SettingData = this.setting;

            if (d.ShowDialog() == DialogResult.OK) {
                this.setting = d.SettingData;
                mapping.MapFontType = setting.MapFontType;
                mapping.Origin = setting.Origin;
                mapping.AxisFlag = setting.AxisFlag;
                mapping.SetAxisDisp(setting.AxisDisp);
                mapping.MapDoorType = setting.MapDoorType;
                mp.Origin = setting.Origin;
                foreach (MapFileData mfd in mapList) {
                    MapData md = mfd.MapData;
                    md.UndoLimit = setting.UndoLimit;
                }
                // The comparison is with the shown map's current size, so the prompt also appears
                // when only the shown map differs from the configured default.
                if (setting.MapWidth != mapping.MapWidth || setting.MapHeight != mapping.MapHeight) {
                    DialogResult result = MessageBox.Show(
                        "マップサイズの変更を現在のマップに反映しますか？",
                        "確認",
                        MessageBoxButtons.YesNo,
                        MessageBoxIcon.Question
                    );
                    if (result == DialogResult.Yes) {
                        mapping.ResizeMap(setting.MapWidth, setting.MapHeight);
                        adjustSize();
                    }
                }
            }
        }

        /// <summary>
        /// Adds a new empty map after the existing ones and switches to it, keeping the others.
        /// savefile is cleared so that the next single-map save asks for a path.
        /// </summary>
        private void tsmAddMap_Click(object sender, EventArgs e) {
            this.savefile = "";
            // The outgoing map's edit flag is recorded while the control still holds that map.
            mapList[choiceMap].MapEditFlag = mapping.EditFlag;

            Form_newMap newmap = new Form_newMap();
            newmap.parent = this;
            newmap.Mode = (int)D_Mode.NewMap;
            newmap.CellSize = Math.Min(mapping.MapWidth, mapping.MapHeight);
            newmap.X = mapping.MapWidth;
            newmap.Y = mapping.MapHeight;
            newmap.InitForm();
            newmap.StartPosition = FormStartPosition.CenterParent;
            newmap.ShowDialog();
            newmap.Dispose();

            MapData md = new MapData();
            md.SetMap(map_x, map_y);
            md.UndoLimit = setting.UndoLimit;
            mapping.SetAxisDisp(setting.AxisDisp);
            mapping.SetMapData(md);
            adjustSize();

            mp.X = 0;
            mp.Y = 0;           //プレビューのデータを初期化

            // As in the new-file path, SaveMemo runs before memo.Memo is replaced by the new map's
            // memo.
            memo.SaveMemo();
            MapFileData mfd = new MapFileData();
            mfd.SetMapData(mapping.GetMapData());
            Memo m = new Memo();
            mfd.SetMemo(m);
            memo.Memo = m;
            MapSelect.SelectedIndex = appendMapList(mfd);
            this.Text = Form1.TITLE + " : " + mfd.MapTitle;
        }

        /// <summary>
        /// Cycles backwards; adding Count-1 before the modulo keeps the index from going negative,
        /// so from 0 with 3 maps it gives (0+2)%3 = 2.
        /// </summary>
        private void tsmMapBack_Click(object sender, EventArgs e) {
            MapSelect.SelectedIndex = (MapSelect.SelectedIndex + MapSelect.Items.Count - 1) % MapSelect.Items.Count;
        }

        private void tsmMapNext_Click(object sender, EventArgs e) {
            // Forward cycle; for example, from 2 with 3 maps it wraps to 0.
            MapSelect.SelectedIndex = (MapSelect.SelectedIndex + 1) % MapSelect.Items.Count;
        }

        /// <summary>
        /// Removes one map from both the list and the combo, then shows the map now at the same
        /// index, or the new last one if the removed map was last. It refuses an out-of-range index
        /// or the deletion of the only map.
        /// </summary>
        private void deleteMapList(int target) {
            if (target < 0 || target >= mapList.Count) {
                MessageBox.Show("マップの選択が不正です", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            if (mapList.Count <= 1) {
                MessageBox.Show("これ以上削除できません", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            mapList.RemoveAt(target);
            MapSelect.Items.RemoveAt(target);
            // For example, deleting index 2 of 3 leaves indexes 0 and 1, so target becomes 1.
            if (target >= mapList.Count) {
                target = mapList.Count - 1;
            }
            // The map is loaded directly here. The SelectedIndex assignment below may also run
            // MapChange, whose range guard keeps it from storing into a removed slot past the end.
            mapping.SetMapData(mapList[target].MapData);
            memo.Memo = mapList[target].Memo;
            MapSelect.SelectedIndex = target;
            // The shown map is marked edited, so closing or loading an .mpi prompts for a save.
            mapping.EditFlag = true;
            mapping.Draw();
        }        

        /// <summary>
        /// Runs when the File menu is clicked open; deletion is offered only while more than one
        /// map is open.
        /// </summary>
        private void ファイルToolStripMenuItem_Click(object sender, EventArgs e) {
            tsmMapDelete.Enabled = (mapList.Count > 1);
        }

        private void tsmMapDelete_Click(object sender, EventArgs e) {
            if (mapList.Count <= 1) {
                tsmMapDelete.Enabled = false;
                MessageBox.Show("これ以上削除できません", "エラー", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            int ch = MapSelect.SelectedIndex;
            if (ch >= 0 && ch < MapSelect.Items.Count) {
                DialogResult result = MessageBox.Show(
                            String.Format("{0}を削除します。削除したマップは元に戻せません。よろしいですか？", mapList[ch].MapTitle),
                            "削除確認",
                            MessageBoxButtons.YesNo,
                            MessageBoxIcon.Question
                        );
                if (result == DialogResult.Yes) {
                    deleteMapList(ch);
                }
            }
        }

        /// <summary>
        /// Opens the direction input dialog on the selected map's data, placed at the form's right
        /// and bottom edges but pulled back inside the screen's working area. The control redraws
        /// after the dialog closes.
        /// </summary>
        private void tsmController_Click(object sender, EventArgs e) {
            int ch = MapSelect.SelectedIndex;
            if (ch >= 0 && ch < mapList.Count) {
                using (Form_Controller fc = new Form_Controller()) {
                    fc.MapData = mapList[ch].MapData;
                    fc.Origin = setting.Origin;
                    fc.AreaIcon = areaIcon;
                    fc.TrapIcon = trapIcon;
                    fc.MapFontType = setting.MapFontType;
                    // The dialog's bottom lines up with the form's bottom unless that runs past
                    // the working area; for example, form bottom 700, working-area bottom 680 and
                    // dialog height 300 give min(400, 380) = 380.
                    fc.Top = Math.Min(this.Bottom - fc.Height, Screen.GetWorkingArea(this).Bottom - fc.Height);
                    fc.Left = Math.Min(this.Right, Screen.GetWorkingArea(this).Right - fc.Width);
                    fc.Owner = this;
                    fc.ShowDialog();
                }
                mapping.Draw();
            }
        }

        #region html出力機能
        /// <summary>
        /// Requires the template file named in the settings to exist; otherwise only a warning is
        /// shown. The output gets the selected map's title, a bitmap of the map and the memo text,
        /// and success or failure is reported.
        /// </summary>
        private void tsmHtmlOutput_Click(object sender, EventArgs e) {
            if (File.Exists(setting.HtmlBaseFile)) {
                using (SaveFileDialog dialog = new SaveFileDialog()) {
                    dialog.Filter = "htmlファイル (*.html)|*.html|すべてのファイル (*.*)|*.*";
                    dialog.InitialDirectory = Path.GetDirectoryName(setting.HtmlBaseFile);
                    dialog.Title = "保存するファイル名を入力してください";
                    if (dialog.ShowDialog() == DialogResult.OK) {
                        // The memo is saved before its Text is read for the page.
                        memo.SaveMemo();
                        // The map bitmap is disposed when the using block ends, after OutputHtml
                        // returns.
                        using (Bitmap bitmap = mapping.GetMapBitmap()) {
                            if (OutputHtml.Output(setting.HtmlBaseFile, dialog.FileName, mapList[choiceMap].MapTitle, bitmap, memo.Memo.Text)) {
                                MessageBox.Show("HTMLの出力に成功しました。", "HTML出力成功", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            } else {
                                MessageBox.Show("HTMLの出力に失敗しました。", "HTML出力失敗", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                        }
                    }
                }
            } else {
                MessageBox.Show("HTML雛形ファイルが設定されていません。設定画面で雛形ファイルを選択してください。", "HTML雛形ファイル未設定", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion

        /// <summary>
        /// Each of the three checkbox handlers copies all three states, so any single change
        /// resyncs every erase flag, and then switches to the eraser tool.
        /// </summary>
        private void chkDeleteWall_CheckedChanged(object sender, EventArgs e) {
            mapping.IconErase = chkDeleteIcon.Checked;
            mapping.AreaErase = chkDeleteArea.Checked;
            mapping.WallErase = chkDeleteWall.Checked;
            rdbErase.Checked = true;
        }

        private void chkDeleteIcon_CheckedChanged(object sender, EventArgs e) {
            mapping.IconErase = chkDeleteIcon.Checked;
            mapping.AreaErase = chkDeleteArea.Checked;
            mapping.WallErase = chkDeleteWall.Checked;
            rdbErase.Checked = true;
        }

        private void chkDeleteArea_CheckedChanged(object sender, EventArgs e) {
            mapping.IconErase = chkDeleteIcon.Checked;
            mapping.AreaErase = chkDeleteArea.Checked;
            mapping.WallErase = chkDeleteWall.Checked;
            rdbErase.Checked = true;
        }

        /// <summary>
        /// Reads which radio button is checked, testing them in enum order; if none is checked it
        /// falls back to Wall.
        /// </summary>
        private RadioSelection getRadioSelection() {
            RadioSelection t = RadioSelection.Wall;
            if (rdbWall.Checked) {
                t = RadioSelection.Wall;
            } else if (rdbDoor.Checked) {
                t = RadioSelection.Door;
            } else if (rdbErase.Checked) {
                t = RadioSelection.Erase;
            } else if (rdbURWall.Checked) {
                t = RadioSelection.URWall;
            } else if (rdbDLWall.Checked) {
                t = RadioSelection.DLWall;
            } else if (rdbURDoor.Checked) {
                t = RadioSelection.URDoor;
            } else if (rdbDLDoor.Checked) {
                t = RadioSelection.DLDoor;
            } else if (rdbArea.Checked) {
                t = RadioSelection.Area;
            } else if (rdbTrap.Checked) {
                t = RadioSelection.Trap;
            } else if (rdbLetter.Checked) {
                t = RadioSelection.Letter;
            }

            return t;
        }

        /// <summary>
        /// Checks the button for a RadioSelection, and that button's CheckedChanged handler then
        /// sets the draw mode. The default branch handles values outside the enum by selecting
        /// Wall.
        /// </summary>
        private void setRadioSelection(RadioSelection select) {
            switch (select) {
                case RadioSelection.Wall:
                    rdbWall.Checked = true; 
                    break;
                case RadioSelection.Door:
                    rdbDoor.Checked = true; 
                    break;
                case RadioSelection.Erase:
                    rdbErase.Checked = true; 
                    break;
                case RadioSelection.URWall:
                    rdbURWall.Checked = true; 
                    break;
                case RadioSelection.DLWall:
                    rdbDLWall.Checked = true; 
                    break;
                case RadioSelection.URDoor:
                    rdbURDoor.Checked = true; 
                    break;
                case RadioSelection.DLDoor:
                    rdbDLDoor.Checked = true; 
                    break;
                case RadioSelection.Area:
                    rdbArea.Checked = true; 
                    break;
                case RadioSelection.Trap:
                    rdbTrap.Checked = true; 
                    break;
                case RadioSelection.Letter:
                    rdbLetter.Checked = true; 
                    break;
                default:
                    rdbWall.Checked = true; 
                    break;
            }
        }
    }
}
