/*
 * Supplies 16x16 icon bitmaps by index, either from a built-in set chosen by icon type or cut from
 * a tile sheet file that is six tiles wide. The constructors pick the source: a valid sheet file
 * wins, and the built-in set is loaded when the file is rejected or absent. The indexer and Count
 * then read whichever source is active. Non-negative indices wrap around, and Dispose releases the
 * stored bitmaps.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace Mapic
{
    public class IconList : IDisposable
    {
        private List<Bitmap> bmpList;
        private Bitmap mapChip;

        private bool loadFlag;
        private IconType iconType;

        /// <summary>
        /// Non-negative indices wrap modulo the source size, so callers never index out of range.
        /// Negative indices get a new blank 16x16 bitmap made transparent. Any exception is shown
        /// in a message box and answered with a plain blank bitmap.
        /// </summary>
        public Bitmap this[int index]
        {
            get
            {
                try
                {
                    if (index >= 0)
                    {
                        if (mapChip == null)
                        {
                            if (bmpList.Count == 0)
                            {
                                return null;
                            }
                            else
                            {
                                // With the 8-entry Area list, index 10 maps to 10 % 8 = 2. Slot 0
                                // is null in both built-in lists, so index 0 or any multiple of
                                // the count returns null.
                                Bitmap ret = bmpList[index % bmpList.Count];
                                if (ret != null)
                                {
                                    // The clone is handed to the caller, so making it transparent
                                    // leaves the stored bitmap unchanged.
                                    ret = (Bitmap)ret.Clone();
                                    // 落とし穴とワープゾーンは背景無し
                                    if (iconType == IconType.Trap)
                                    {
                                        ret.MakeTransparent();
                                    }
                                }
                                return ret;
                            }
                        }
                        else
                        {
                            // Tiles are read row by row, six per row, and rows wrap by sheet
                            // height. For example, index 14 on a 48-pixel-high sheet gives x = 2
                            // and y = (14 / 6) % 3 = 2, so the rectangle starts at (32, 32).
                            int x = index % 6;
                            int y = (index / 6) % (mapChip.Height / 16);

                            Rectangle rect = new Rectangle(x * 16, y * 16, 16, 16);
                            Bitmap ret = mapChip.Clone(rect, PixelFormat.Format8bppIndexed);

                            // 落とし穴とワープゾーンは背景無し
                            if (iconType == IconType.Trap || index == 0)
                            {
                                if (ret != null)
                                {
                                    ret.MakeTransparent();
                                }
                            }

                            return ret;
                        }
                    }
                    else
                    {
                        // 透明実体
                        Bitmap ret = new Bitmap(16, 16);
                        ret.MakeTransparent();
                        return ret;
                    }
                }
                catch (Exception ex)
                {
                    // The message box blocks until dismissed, and a bitmap is still returned so
                    // drawing can continue.
                    MessageBox.Show("画像読み込みでエラーが発生しました：" + ex.Message);
                    Bitmap ret = new Bitmap(16, 16);
                    return ret;
                }
            }
        }

        public int Count
        {
            get
            {
                if (mapChip == null)
                {
                    if (bmpList != null)
                    {
                        return bmpList.Count;
                    }
                    else
                    {
                        return 0;
                    }
                }
                else
                {
                    // A sheet 48 pixels high holds 3 rows of 6, giving 18 tiles.
                    return (mapChip.Height / 16) * 6;
                }
            }
        }

        public IconList(IconType type)
        {
            bmpList = new List<Bitmap>();

            loadFlag = false;
            iconType = type;
            LoadFromResource(type);
        }

        public IconList(IconType type, string fileName)
        {
            bmpList = new List<Bitmap>();

            loadFlag = false;
            iconType = type;
            // A rejected or missing file leaves mapChip null, so the built-in set is used instead.
            if (!SetMapChip(fileName))
            {
                LoadFromResource(type);
            }
        }

        private void LoadFromResource(IconType type)
        {
            // The flag is also set by a successful sheet load, so this stops duplicate entries
            // being appended and built-in icons being mixed with a sheet.
            if (loadFlag)
            {
                return;
            }
            
            switch (type)
            {
                case IconType.Area:
                    // Slot 0 is left empty so that index 0 draws nothing.
                    bmpList.Add(null);
                    bmpList.Add(Properties.Resources.brown);
                    bmpList.Add(Properties.Resources.gray);
                    bmpList.Add(Properties.Resources.green);
                    bmpList.Add(Properties.Resources.aqua);
                    bmpList.Add(Properties.Resources.black);
                    bmpList.Add(Properties.Resources.red);
                    bmpList.Add(Properties.Resources.yellow);
                    break;
                case IconType.Trap:
                    bmpList.Add(null);
                    bmpList.Add(Properties.Resources.turn);
                    bmpList.Add(Properties.Resources.pit);
                    bmpList.Add(Properties.Resources.shoot);
                    bmpList.Add(Properties.Resources.down);
                    bmpList.Add(Properties.Resources.up);
                    bmpList.Add(Properties.Resources.elev);
                    bmpList.Add(Properties.Resources.excl);
                    bmpList.Add(Properties.Resources.qstn);
                    bmpList.Add(Properties.Resources.treg);
                    bmpList.Add(Properties.Resources.batl);
                    bmpList.Add(Properties.Resources.demn);
                    bmpList.Add(Properties.Resources.move_n);
                    bmpList.Add(Properties.Resources.move_e);
                    bmpList.Add(Properties.Resources.move_s);
                    bmpList.Add(Properties.Resources.move_w);
                    bmpList.Add(Properties.Resources.turn2);
                    bmpList.Add(Properties.Resources.pit2);
                    bmpList.Add(Properties.Resources.shoot2);
                    bmpList.Add(Properties.Resources.upstair);
                    bmpList.Add(Properties.Resources.downstair);
                    break;
            }

            loadFlag = true;
        }

        private bool SetMapChip(string filename)
        {
            try
            {
                if (File.Exists(filename))
                {
                    if (filename.EndsWith(".png", true, null) ||
                       filename.EndsWith(".bmp", true, null))
                    {
                        Bitmap bmp = new Bitmap(filename);
                        // Only an 8-bit indexed image exactly 96 pixels wide (six 16-pixel
                        // columns) with a height that is a multiple of 16 is accepted; anything
                        // else is disposed and rejected.
                        if (bmp.PixelFormat != PixelFormat.Format8bppIndexed || bmp.Width != 96 || bmp.Height % 16 != 0)
                        {
                            bmp.Dispose();
                            return false;
                        }

                        // Replacing an earlier sheet releases the old one first.
                        if (mapChip != null)
                        {
                            mapChip.Dispose();
                        }

                        mapChip = bmp;
                        loadFlag = true;

                        return true;
                    }
                }

                return false;
            }
            catch
            {
                // Any load failure, such as an unreadable or corrupt image, counts as rejection so
                // the caller can fall back.
                return false;
            }
        }

        #region IDisposable メンバ

        /// <summary>
        /// Only bitmaps held by this list are released; bitmaps returned by the indexer are
        /// separate objects the caller must dispose.
        /// </summary>
        public void Dispose()
        {
            foreach (Bitmap bmp in bmpList)
            {
                if (bmp != null)
                {
                    bmp.Dispose();
                }
            }

            if (mapChip != null)
            {
                mapChip.Dispose();
            }
        }

        #endregion
    }
}
