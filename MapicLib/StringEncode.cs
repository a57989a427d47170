/*
 * Encodes and restores strings by XORing their UTF-16 bytes with a byte stream from MT seeded by a
 * stored uint. The stream depends only on the seed, and XORing with the same byte twice gives back
 * the original byte. So Decode with the same seed undoes Encode.
 */
using System;
using System.Text;

namespace MapicLib {
    /// <summary>
    /// 文字列を暗号化するクラス
    /// </summary>
    public class StringEncode {
        /// <summary>
        /// 暗号に使うシード値
        /// </summary>
        public uint Seed { get { return seed; } }

        private uint seed;
        
        /// <summary>
        /// 現在時刻から取得したシード値でエンコーダーオブジェクトを作成
        /// </summary>
        public StringEncode() {
            // Ticks is cut to its low 32 bits; keep Seed to decode later.
            seed = (uint)DateTime.Now.Ticks;
        }

        /// <summary>
        /// シード値を指定してエンコーダーオブジェクトを作成
        /// </summary>
        /// <param name="seed"></param>
        public StringEncode(uint seed) {
            this.seed = seed;
        }

        /// <summary>
        /// 文字列を暗号化する
        /// </summary>
        /// <param name="str">暗号化する文字列</param>
        /// <returns>暗号化されたバイト配列</returns>
        public byte[] Encode(string str) {
            MT mt = new MT(seed);

            // Each byte takes the next NextByte value in order, so a 3-character string uses 6
            // stream bytes.
            byte[] inBuf = Encoding.Unicode.GetBytes(str);
            for (int i = 0; i < inBuf.Length; i++) {
                byte d = mt.NextByte();
                inBuf[i] = (byte)(inBuf[i] ^ d);
            }
            return inBuf;
        }

        /// <summary>
        /// 暗号化された文字列を復号する
        /// </summary>
        /// <param name="data">Encodeで暗号化されたデータ</param>
        /// <returns>復号された文字列</returns>
		public string Decode(byte[] data) {
            MT mt = new MT(seed);
            // XORs the caller's array in place, so the data passed in is overwritten with the
            // UTF-16 bytes of the result.
            for (int i = 0; i < data.Length; i++) {
                byte d = mt.NextByte();
                data[i] = (byte)(data[i] ^ d);
            }
            return Encoding.Unicode.GetString(data);
        }

        /// <summary>
        /// エンコード時のシード値を指定して、暗号化された文字列を復号する
        /// </summary>
        /// <param name="data">Encodeで暗号化されたデータ</param>
        /// <returns>復号された文字列</returns>
        public string Decode(byte[] data, uint seed) {
            // Works like Decode but uses the seed argument instead of the field.
            MT mt = new MT(seed);
            for (int i = 0; i < data.Length; i++) {
                byte d = mt.NextByte();
                data[i] = (byte)(data[i] ^ d);
            }
            return Encoding.Unicode.GetString(data);
        }
    }
}
