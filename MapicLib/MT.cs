/*
 * Produces pseudo-random numbers with the MT19937 Mersenne Twister. A 624-word state array is
 * seeded from one uint or from a key array. NextUint rebuilds the whole array once every 624 calls
 * and tempers one word per call. Next, NextDouble and NextByte each use exactly one NextUint
 * value, so a given seed gives the same sequence every time, which StringEncode relies on.
 */
namespace MapicLib {
    /// <summary>
    /// メルセンヌ・ツイスター乱数生成器。
    /// NextDoubleは[0,1)、1を含まない、実数区間乱数列を生成する。
    /// 周期は2**19937-1。
    /// </summary>
    public class MT {
        private const int N = 624;
        private const int M = 397;
        private const uint MATRIX_A = 0x9908b0df;
        private const uint UPPER_MASK = 0x80000000;//2^32 - 2^31 == 0x80000000
        private const uint LOWER_MASK = 0x7fffffff;//2^31 - 1 == 0x7fffffff

        private uint seed;

        /// <summary>
        /// 乱数開始時点
        /// </summary>
        public uint Seed {
            // Reseeding through the setter rebuilds the state and leaves mti at N, so the next
            // NextUint call regenerates the array and the sequence starts over as if newly
            // constructed.
            set { seed = value; init(value); }
            get { return seed; }
        }

        uint[] mt = new uint[N]; /* the array for the state vector  */
        /// <summary>
        /// Index of the next word to hand out; reaching N forces a full regeneration in NextUint.
        /// </summary>
        int mti = N + 1; /* mti==N+1 means mt[N] is not initialized */

        /// <summary>
        /// 既定値で初期化
        /// </summary>
        public MT() {
            mt = new uint[N];
            init(5489);
        }
        /// <summary>
        /// iで初期化
        /// </summary>
        public MT(uint seed) {
            mt = new uint[N];
            init(seed);
        }
        /// <summary>
        /// iで初期化
        /// </summary>
        public MT(uint[] init_key) {
            mt = new uint[N];
            init(19650218);
            int i = 1;
            int j = 0;
            // Runs max(N, key length) rounds so every key word is mixed in at least once; i cycles
            // through 1..N-1, copying mt[N-1] into mt[0] on each wrap, and j cycles over the key.
            // An empty key throws IndexOutOfRangeException at its first read.
            int k = (N > init_key.Length ? N : init_key.Length);
            for (; k > 0; k--) {
                mt[i] = (uint)((mt[i] ^ ((mt[i - 1] ^ (mt[i - 1] >> 30)) * 1664525)) + init_key[j] + j);
                mt[i] &= 0xffffffff;
                i++;
                j++;
                if (i >= N) {
                    mt[0] = mt[N - 1];
                    i = 1;
                }
                if (j >= init_key.Length) {
                    j = 0;
                }
            }
            for (k = N - 1; k > 0; k--) {
                mt[i] = (uint)((mt[i] ^ ((mt[i - 1] ^ (mt[i - 1] >> 30)) * 1566083941)) - i);
                mt[i] &= 0xffffffff;
                i++;
                if (i >= N) {
                    mt[0] = mt[N - 1];
                    i = 1;
                }
            }
            // Setting the top bit keeps the state from being all zeros, whatever the key.
            mt[0] = UPPER_MASK;
        }

        private void init(uint seed) {
            this.seed = seed;
            mt[0] = seed & 0xffffffff;
            // Each word is derived from its predecessor; the loop exits with mti equal to N, so
            // the first NextUint call regenerates.
            for (mti = 1; mti < N; mti++) {
                mt[mti] = (uint)
                    (1812433253u * (mt[mti - 1] ^ (mt[mti - 1] >> 30)) + mti);
                mt[mti] &= 0xffffffff;
            }
        }

        /// <summary>
        /// uint乱数
        /// </summary>
        /// <returns></returns>
        public uint NextUint() {
            uint y;
            uint[] mag01 = new uint[]{0 ,MATRIX_A};

            // Twist in three parts: the first N-M words read mt[kk+M] ahead, the next ones read
            // mt[kk+M-N], which wraps to words already rewritten, and the last word pairs with
            // mt[0]; y & 1 picks 0 or MATRIX_A from mag01.
            if (mti >= N) { /* generate N words at one time */
                if (mti == N + 1)   /* if init_genrand() has not been 
                              called, */
                    init(3594); /* a default initial seed is used*/

                int kk;
                for (kk = 0; kk < N - M; kk++) {
                    y = (mt[kk] & UPPER_MASK) | (mt[kk + 1] & LOWER_MASK);
                    mt[kk] = mt[kk + M] ^ (y >> 1) ^ mag01[y & 0x1];
                }
                for (; kk < N - 1; kk++) {
                    y = (mt[kk] & UPPER_MASK) | (mt[kk + 1] & LOWER_MASK);
                    mt[kk] = mt[kk + (M - N)] ^ (y >> 1) ^ mag01[y & 0x1];
                }
                y = (mt[N - 1] & UPPER_MASK) | (mt[0] & LOWER_MASK);
                mt[N - 1] = mt[M - 1] ^ (y >> 1) ^ mag01[y & 0x1];

                mti = 0;
            }

            y = mt[mti++];
            y ^= y >> 11;
            y ^= (y << 7) & 0x9d2c5680;
            y ^= (y << 15) & 0xefc60000;
            y ^= y >> 18;

            return y;
        }

        /// <summary>
        /// int乱数
        /// </summary>
        /// <returns></returns>
        public int Next() {
            // Dropping the lowest bit gives 0..2^31-1, so the int is never negative.
            return (int)(NextUint() >> 1);
        }
        /// <summary>
        /// double乱数
        /// </summary>
        /// <returns></returns>
        public double NextDouble() {
            // Scaling by 2^-32 maps 0..2^32-1 onto [0,1); 2^31 gives 0.5 and the largest value
            // gives just under 1.
            return NextUint() * (1.0 / 4294967296.0); /* divided by 2^32 */
        }
        /// <summary>
        /// 12～19bit目を使用したバイト乱数。[0,255]
        /// </summary>
        /// <returns></returns>
        public byte NextByte() {
            // Example: 0x12345678 masks to 0x00045000, and shifting right 12 gives 0x45 (69).
            return (byte)((NextUint() & 0x000ff000) >> 12);
        }
    }
}
