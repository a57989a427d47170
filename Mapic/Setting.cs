/*
 * Holds the editor's user options. Each option starts from a fixed default, which setting.txt in
 * the startup folder overrides when that file exists. The file is text in code page 932 with one
 * Key=Value line per option. LoadSetting parses it key by key and SaveSetting rewrites it. Values
 * that fail to parse fall back to a default, while parsed values outside a range are skipped and
 * the earlier value stays. Unknown keys are ignored, and paths and the font name are accepted only
 * when the file exists or the font can be created.
 */
using System;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

namespace Mapic
{
    public class Setting
    {
        public int MapWidth;
        public int MapHeight;
        public bool AxisFlag;
        public int AxisDisp;
        public int Origin;
        public int UndoLimit;
        public int CellSize;
        public float MemoFontSize;
        /// <summary>
        /// Set to false here; this class neither reads it from the file nor writes it.
        /// </summary>
        public bool ChangeFlag;
        public string MapFontType;

        private string settingFile;

        public string AreaIconFile;
        public string TrapIconFile;
        public string HtmlBaseFile;

        public bool UseMouseWheel;

        public DoorType MapDoorType;

        public Setting()
        {
            MapWidth = 20;
            MapHeight = 20;
            AxisFlag = true;
            AxisDisp = 12;
            Origin = 0;
            UndoLimit = 10;
            CellSize = 16;
            MemoFontSize = 9.0F;
            ChangeFlag = false;
            MapFontType = "Courier New";

            // The settings file always sits in the application's startup folder.
            settingFile = Application.StartupPath + "\\setting.txt";
            this.AreaIconFile = "";
            this.TrapIconFile = "";
            this.HtmlBaseFile = "";
            this.UseMouseWheel = true;

            this.MapDoorType = DoorType.BlockDoor;
            
            // The existence check matters here: LoadSetting opens the file before its try block,
            // so a missing file would throw out of the constructor.
            if (this.existSettingFile()) {
                this.LoadSetting();
            }
        }

        private bool existSettingFile()
        {
            return File.Exists(settingFile);
        }

        public bool LoadSetting()
        {
            // A failure to open the file propagates to the caller instead of returning false.
            using( FileStream fs = new FileStream( this.settingFile, FileMode.Open, FileAccess.Read)) {
                using (StreamReader sr = new StreamReader( fs, System.Text.Encoding.GetEncoding(932))) {

                    try {
                        if (this.existSettingFile()) {
                            while (!sr.EndOfStream) {
                                string line = sr.ReadLine();
                                // Lines with no '=' or with more than one are skipped, so a value
                                // that itself contains '=' is never read.
                                string[] tmp = line.Split('=');
                                if (tmp.Length != 2) {
                                    continue;
                                }

                                // Inside this loop, continue skips to the next line, which here
                                // has the same effect as break: the field keeps its earlier value.
                                int n;
                                switch (tmp[0]) {
                                    case "MapWidth":
                                        // Unparsable widths reset to 20, and parsed widths below 4
                                        // are ignored; MapHeight follows the same rule.
                                        if (!int.TryParse(tmp[1], out n)) {
                                            this.MapWidth = 20;
                                        }
                                        else {
                                            if (n < 4) {
                                                continue;
                                            }
                                            this.MapWidth = n;
                                        }
                                        break;
                                    case "MapHeight":
                                        if (!int.TryParse(tmp[1], out n)) {
                                            this.MapHeight = 20;
                                        }
                                        else {
                                            if (n < 4) {
                                                continue;
                                            }
                                            this.MapHeight = n;
                                        }
                                        break;
                                    case "AxisFlag":
                                        // TryParse writes false on failure, so the default true is
                                        // restored explicitly. The parse ignores case, which
                                        // matches the True/False text that SaveSetting writes.
                                        if (!bool.TryParse(tmp[1], out this.AxisFlag)) {
                                            this.AxisFlag = true;
                                        }
                                        break;
                                    case "AxisDisp":
                                        if (!int.TryParse(tmp[1], out n)) {
                                            this.AxisDisp = 12;
                                        }
                                        else {
                                            if (n < 0) {
                                                continue;
                                            }
                                            this.AxisDisp = n;
                                        }
                                        break;
                                    case "Origin":
                                        // Accepts any integer, with 0 on parse failure.
                                        if (!int.TryParse(tmp[1], out this.Origin)) {
                                            this.Origin = 0;
                                        }
                                        break;
                                    case "UndoLimit":
                                        if (!int.TryParse(tmp[1], out n)) {
                                            this.UndoLimit = 10;
                                        }
                                        else {
                                            // Only limits from 1 to 999 are taken.
                                            if (n <= 0 || n >= 1000) {
                                                continue;
                                            }
                                            this.UndoLimit = n;
                                        }
                                        break;
                                    case "CellSize":
                                        if (!int.TryParse(tmp[1], out n)) {
                                            // An unparsable cell size sets 12, and sizes of 0 or
                                            // less are ignored.
                                            this.CellSize = 12;
                                        }
                                        else {
                                            if (n <= 0) {
                                                continue;
                                            }
                                            this.CellSize = n;
                                        }
                                        break;
                                    case "MemoFontSize":
                                        float size;
                                        // Parsing uses the current culture, as does the formatting
                                        // in SaveSetting. The test !(size > 1) rejects NaN as well
                                        // as sizes of 1 or less.
                                        if (!float.TryParse(tmp[1], out size)) {
                                            this.MemoFontSize = 9.0F;
                                        }
                                        else {
                                            if (!(size > 1.0F)) {
                                                continue;
                                            }
                                            this.MemoFontSize = size;
                                        }
                                        break;
                                    case "MapFontType":
                                        if (tmp[1].Equals("")) {
                                            this.MapFontType = "Courier New";
                                        }
                                        else {
                                            // Constructing a FontFamily is used as a test of the
                                            // name, since it throws for a family that is not
                                            // installed; any exception falls back to Courier New.
                                            try {
                                                new FontFamily(tmp[1]).Dispose();
                                                this.MapFontType = tmp[1];
                                            }
                                            catch {
                                                this.MapFontType = "Courier New";
                                            }
                                        }
                                        break;
                                    case "AreaIconFile":
                                        // Icon and template paths are kept only when the file
                                        // exists at load time; otherwise the earlier value, empty
                                        // by default, stays.
                                        if (File.Exists(tmp[1])) {
                                            this.AreaIconFile = tmp[1];
                                        }
                                        break;
                                    case "TrapIconFile":
                                        if (File.Exists(tmp[1])) {
                                            this.TrapIconFile = tmp[1];
                                        }
                                        break;
                                    case "HtmlBaseFile":
                                        if (File.Exists(tmp[1])) {
                                            this.HtmlBaseFile = tmp[1];
                                        }
                                        break;
                                    case "UseMouseWheel":
                                        bool b;
                                        // An unparsable value leaves the default true.
                                        if (bool.TryParse(tmp[1], out b)) {
                                            this.UseMouseWheel = b;
                                        }
                                        break;
                                    case "MapDoorType":
                                        try {
                                            // Names match regardless of case, so the enum name
                                            // SaveSetting writes reads back; Enum.Parse also
                                            // accepts a numeric string. Any failure keeps the
                                            // previous door type.
                                            DoorType dt = (DoorType)Enum.Parse( typeof(DoorType), tmp[1], true);
                                            this.MapDoorType = dt;
                                        }
                                        catch {
                                        }
                                        break;
                                }
                            } // end while

                            return true;
                        }
                        else {
                            return false;
                        }
                    }
                    catch {
                        return false;
                    }
                } //end using sr
            } // end using fs
        }

        /// <summary>
        /// Overwrites the whole file with every option except ChangeFlag, in the format LoadSetting
        /// reads. Any exception is shown in a message box and returns false.
        /// </summary>
        public bool SaveSetting()
        {
            try {
                using (FileStream fs = new FileStream(this.settingFile, FileMode.Create)) {
                    using (StreamWriter sw = new StreamWriter(fs, System.Text.Encoding.GetEncoding(932))) {
                        sw.WriteLine(string.Format("MapWidth={0}", this.MapWidth));
                        sw.WriteLine(string.Format("MapHeight={0}", this.MapHeight));
                        sw.WriteLine(string.Format("AxisFlag={0}", this.AxisFlag));
                        sw.WriteLine(string.Format("AxisDisp={0}", this.AxisDisp));
                        sw.WriteLine(string.Format("Origin={0}", this.Origin));
                        sw.WriteLine(string.Format("UndoLimit={0}", this.UndoLimit));
                        sw.WriteLine(string.Format("CellSize={0}", this.CellSize));
                        // Writes one decimal place, e.g. 9 becomes 9.0.
                        sw.WriteLine(string.Format("MemoFontSize={0:#.0}", this.MemoFontSize));
                        sw.WriteLine(string.Format("MapFontType={0}", this.MapFontType));
                        sw.WriteLine(string.Format("AreaIconFile={0}", this.AreaIconFile));
                        sw.WriteLine(string.Format("TrapIconFile={0}", this.TrapIconFile));
                        sw.WriteLine(string.Format("HtmlBaseFile={0}", this.HtmlBaseFile));
                        sw.WriteLine(string.Format("UseMouseWheel={0}", this.UseMouseWheel));
                        sw.WriteLine(string.Format("MapDoorType={0}", this.MapDoorType));
                        sw.Close();
                        fs.Close();
                        sw.Dispose();
                        fs.Dispose();
                        return true;
                    }
                }
            }
            catch (Exception e) {
                MessageBox.Show(e.Message);
                return false;
            }
        }
    }
}
