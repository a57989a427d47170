/*
 * Holds a map title, map data and memo, and turns them into and back from two byte layouts. The
 * older layout is the map data binary followed by the memo text in UTF-16. The mpi layout puts a
 * one-byte title byte count, the UTF-16 title and a 4-byte big-endian length of the older block in
 * front of it. The readers return false instead of throwing on any failure. SetMpiFileBinary moves
 * the caller's offset past a record only on success, so records can be read one after another from
 * a single buffer.
 */
using System;
using System.Text;
using System.Collections.Generic;

namespace Mapic
{
    public class MapFileData
    {
        public string MapTitle;
        private MapData mapdata;
        private Memo memo;
        public bool MapEditFlag;

        public MapData MapData
        {
            get { return mapdata; }
        }
        public Memo Memo
        {
            get { return memo; }
        }
        
        public MapFileData()
        {
            MapTitle = "";
            MapEditFlag = false;
        }

        /// <summary>
        /// マップデータを登録する。
        /// </summary>
        /// <param name="mapdata">マップデータ</param>
        public void SetMapData(MapData mapdata)
        {
            this.mapdata = mapdata;
        }

        /// <summary>
        /// メモを登録する。
        /// </summary>
        /// <param name="memo">メモ</param>
        public void SetMemo(Memo memo)
        {
            this.memo = memo;
        }

        /// <summary>
        /// バイナリデータを取得する（旧仕様）。旧フォーマット（Mapic 0.5.0未満）
        /// </summary>
        /// <returns>マップデータ</returns>
        /// <remarks>保存データバイナリ形式
        /// 1バイト目：横幅として1～64（0x01～0x40）, 16進数
        /// 2バイト目：縦幅として1～64（0x40～16）
        /// 3, 4バイト目：予備
        /// 5バイト目以降：幅×高さ×3バイトの配列
        /// 　内部にフォーマットが異なる文字列が入っているが未実装
        /// </remarks>
        public byte[] GetMapFileBinary()
        {
            if (mapdata != null)
            {
                List<byte> data = new List<byte>();
                data.AddRange(mapdata.GetDataBinary());
                // An empty memo adds no bytes. The reader decodes every byte after the map block
                // as memo text.
                if (memo != null && !memo.Text.Equals(""))
                {
                    data.AddRange(Encoding.Unicode.GetBytes(memo.Text));
                }

                return data.ToArray();
            }
            // Without map data there is nothing to write, and GetMpiFileBinary then returns null
            // as well.
            return null;
        }

        /// <summary>
        /// マップデータを設定する。　旧フォーマット（Mapic 0.5.0未満）
        /// </summary>
        /// <param name="data">マップデータ</param>
        public bool SetMapFileBinary(byte[] data)
        {
            try
            {
                int width = data[0];
                int height = data[1];
                // The map block is width × height × 3 bytes plus the 2 size bytes. For example, a
                // 10×8 map gives 242 bytes, and everything after them is memo text.
                int datalen = width * height * 3 + 2;

                byte[] data2 = new byte[datalen];
                // A buffer shorter than datalen makes this throw, which the catch below turns into
                // false.
                Array.Copy(data, data2, datalen);

                mapdata = new MapData();
                mapdata.SetMap(width, height);

                // mapdata is already replaced before this check, so a rejected block still leaves
                // the new MapData in place. The memo is replaced only when the block is accepted.
                bool ret = mapdata.SetDataBinary(data2);
                if (ret)
                {
                    Memo memodata = new Memo();
                    // When no bytes follow the map block, the memo text is empty.
                    memodata.Text = Encoding.Unicode.GetString(data, datalen, data.Length - datalen);
                    memo = memodata;
                }
                return ret;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// バイナリデータを取得する。　mpi形式（Mapic 0.5.0以降）
        /// </summary>
        /// <returns>マップデータ</returns>
        public byte[] GetMpiFileBinary()
        {
            if (mapdata != null)
            {
                List<byte> data = new List<byte>();

                // The title's byte count is stored in one byte, so the title is cut to 127
                // characters (254 UTF-16 bytes).
                byte[] titleData = Encoding.Unicode.GetBytes(MapTitle.Length > 127 ? MapTitle.Substring(0, 127) : MapTitle);
                // This byte holds the title's byte count, not its character count, at most 254.
                data.Add((byte)titleData.Length);
                data.AddRange(titleData);

                byte[] mpdata = GetMapFileBinary();
                int length2 = mpdata.Length;
                byte[] lengthdata = new byte[4];
                for (int i = 0; i < lengthdata.Length; i++)
                {
                    // Stores the length big-endian, most significant byte first. For example, 300
                    // (0x12C) becomes 00 00 01 2C.
                    lengthdata[i] = (byte)((length2 & (0xff << (lengthdata.Length - 1 - i) * 8)) >> (lengthdata.Length - 1 - i) * 8);
                }
                data.AddRange(lengthdata);
                data.AddRange(mpdata);

                return data.ToArray();
            }
            return null;
        }

        /// <summary>
        /// マップデータを設定する。　mpi形式（Mapic 0.5.0以降）
        /// </summary>
        /// <param name="data">マップデータ</param>
        public bool SetMpiFileBinary(byte[] data, ref int offset)
        {
            try
            {
                int startpointer = offset;
                int stringlength = data[startpointer];
                // stringlength counts bytes, matching the writer's length byte.
                MapTitle = Encoding.Unicode.GetString(data, startpointer + 1, stringlength);

                int currentpointer = startpointer + stringlength + 1;
                byte[] lengthdata = new byte[4];
                int length = 0;
                Array.Copy(data, currentpointer, lengthdata, 0, lengthdata.Length);
                for (int i = 0; i < lengthdata.Length; i++)
                {
                    // Rebuilds the big-endian value, so 00 00 01 2C gives back 300.
                    length += (lengthdata[i] << (lengthdata.Length - 1 - i) * 8);
                }
                currentpointer += lengthdata.Length;

                byte[] mapdata = new byte[length];
                Array.Copy(data, currentpointer, mapdata, 0, mapdata.Length);
                // The inner block is parsed by the older-format reader, so the memo comes from the
                // text that trails the map data inside that block.
                bool ret = SetMapFileBinary(mapdata);
                if (ret)
                {
                    // On failure the caller's offset is left unchanged.
                    offset = currentpointer + length;
                }
                return ret;
            }
            catch
            {
                return false;
            }
        }
    }
}
