/*
 * Builds a maze as a width x height grid of Wall bits. A second grid of corner points (vertex)
 * marks 0 as free, 1 as on the wall now growing, and 2 as joined to the border. Walls grow from
 * some random corners and then from every corner still free. makeTempWall walks until it meets a
 * state-2 corner, setTempWall writes each segment into the two cells it separates, and setWall
 * commits the walk's marks as 2.
 */
using System;

namespace Mapic {
	/// <summary>
	/// ランダムマップ作成クラス
	/// </summary>
	class RandomMaze {
		private int d_width;
		private int d_height;

		/// <summary>
		/// 完全に迷路を構成しているかどうかの判定を行います
		/// </summary>
		public bool CompleteFlag;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public RandomMaze(int width, int height) {
			// Width and height must be at least 2, since the corner picks take a value modulo
			// d_width - 1 and d_height - 1.
			this.d_width = width;
			this.d_height = height;
			CompleteFlag = false;
		}

		/// <summary>
		/// ランダムマップを生成
		/// </summary>
		public byte[,] GetRandomMaze() {
			return this.makeRandomMaze((UInt32)DateTime.Now.Ticks);
		}

		/// <summary>
		/// シードを指定してランダムマップを生成
		/// </summary>
		/// <param name="seed">乱数のシード</param>
		/// <returns>生成結果のマップデータ</returns>
		public byte[,] GetRandomMaze(UInt32 seed) {
			return this.makeRandomMaze(seed);
		}

		private byte[,] makeRandomMaze(UInt32 seed) {
			byte[,] wall = new byte[d_width, d_height];
			MapicLib.MT rand = new MapicLib.MT(seed);
			//北と南の外壁設定
			for (int x = 0; x < d_width; x++) {
				wall[x, 0] ^= (byte)Wall.North;
				wall[x, d_height - 1] ^= (byte)Wall.South;
			}
			//東と西の外壁設定
			for (int y = 0; y < d_height; y++) {
				wall[0, y] ^= (byte)Wall.West;
				wall[d_width - 1, y] ^= (byte)Wall.East;
			}

			// The corner grid is one larger than the cell grid each way. Border corners start at
			// 2, so any walk that reaches the border succeeds.
			byte[,] vertex = new byte[d_width + 1, d_height + 1];

			//外周を埋める
			for (int ux = 0; ux <= d_width; ux++) {
				vertex[ux, 0] = 2;
				vertex[ux, d_height] = 2;
			}
			for (int uy = 0; uy <= d_height; uy++) {
				vertex[0, uy] = 2;
				vertex[d_width, uy] = 2;
			}

			// The bound is redrawn on each check; a map of fewer than 40 cells divides by 1.
			for (int i = 0; i < rand.Next() % Math.Max(1, d_width * d_height / 40) + 1; i++) {
				int cx = rand.Next() % (d_width - 1) + 1;
				int cy = rand.Next() % (d_height - 1) + 1;
				int direction = rand.Next() % 4;
				if (this.makeTempWall(cx, cy, direction, wall, vertex, rand)) {
					this.setWall(wall, vertex);
				}
			}
			// A walk from a free corner always returns true and setWall commits it, so each
			// interior corner ends at state 2.
			for (int x = 1; x < d_width; x++) {
				for (int y = 1; y < d_height; y++) {
					if (vertex[x, y] == 0) {
						int direction = rand.Next() % 4;
						if (this.makeTempWall(x, y, direction, wall, vertex, rand)) {
							this.setWall(wall, vertex);
						}
					}
				}
			}
			return wall;
		}

		private bool makeTempWall(int x, int y, int direction, byte[,] wall, byte[,] vertex, MapicLib.MT rand) {
			// A corner already on this walk fails, so a wall never loops onto itself.
			switch (vertex[x, y]) {
				case 1:
					return false;
				case 2:
					return true;
			}

			vertex[x, y] = 1;

			//優先的に進む方向をシャッフル
			int[] index = new int[3];
			for (int i = 0; i < index.Length; i++) {
				index[i] = i - 1;
			}
			int t;
			for (int i = 0; i < rand.Next() % 16 * 2 + 3; i++) {
				switch (rand.Next() % 3) {
					case 1:
						t = index[0];
						index[0] = index[1];
						index[1] = t;
						break;
					case 2:
						t = index[1];
						index[1] = index[2];
						index[2] = t;
						break;
					default:
						t = index[0];
						index[0] = index[2];
						index[2] = t;
						break;
				}
			}
			int nowindex;
			int iMax = this.CompleteFlag ? index.Length : 1;	// 橋の見逃しOK(false)、NG(true)
			for (int i = 0; i < iMax; i++) {
				// Directions are 0 north, 1 east, 2 south and 3 west. Direction 0 with offset -1
				// gives (0 - 1 + 4) % 4 = 3, a step to x - 1.
				nowindex = (direction + index[i] + 4) % 4;
				switch (nowindex) {
					case 1:
						if (this.makeTempWall(x + 1, y, nowindex, wall, vertex, rand)) {
							this.setTempWall(x, y, x + 1, y, wall);
							return true;
						}
						break;
					case 2:
						if (this.makeTempWall(x, y + 1, nowindex, wall, vertex, rand)) {
							this.setTempWall(x, y, x, y + 1, wall);
							return true;
						}
						break;
					case 3:
						if (this.makeTempWall(x - 1, y, nowindex, wall, vertex, rand)) {
							this.setTempWall(x, y, x - 1, y, wall);
							return true;
						}
						break;
					default:
						if (this.makeTempWall(x, y - 1, nowindex, wall, vertex, rand)) {
							this.setTempWall(x, y, x, y - 1, wall);
							return true;
						}
						break;
				}
			}
			// If no tried step succeeds, the walk still returns true, leaving its marked corners
			// for the caller's setWall.
			return true;
		}
		/// <summary>
		/// For corners (2,3)-(3,3), cell [2,2] gets South and [2,3] gets North; for (2,3)-(2,4),
		/// [1,3] gets East and [2,3] gets West. Each bit is tested first, so the XOR only sets it.
		/// </summary>
		private void setTempWall(int x1, int y1, int x2, int y2, byte[,] wall) {
			for (int startx = Math.Min(x1, x2); startx < Math.Max(x1, x2); startx++) {
				if ((wall[startx, (Math.Min(y1, y2) + d_height - 1) % d_height] >> 2 & 1) != 1) {
					wall[startx, (Math.Min(y1, y2) + d_height - 1) % d_height] ^= (byte)Wall.South;
				}
				if ((wall[startx, Math.Min(y1, y2) % d_height] >> 0 & 1) != 1) {
					wall[startx, Math.Min(y1, y2) % d_height] ^= (byte)Wall.North;
				}
			}
			for (int starty = Math.Min(y1, y2); starty < Math.Max(y1, y2); starty++) {
				if ((wall[(Math.Min(x1, x2) + d_width - 1) % d_width, starty] >> 1 & 1) != 1) {
					wall[(Math.Min(x1, x2) + d_width - 1) % d_width, starty] ^= (byte)Wall.East;
				}
				if ((wall[Math.Min(x1, x2) % d_width, starty] >> 3 & 1) != 1) {
					wall[Math.Min(x1, x2) % d_width, starty] ^= (byte)Wall.West;
				}
			}
		}
		/// <summary>
		/// Turns this walk's corners from 1 to 2 so that later walks end on them.
		/// </summary>
		private void setWall(byte[,] wall, byte[,] vertex) {
			for (int x = 0; x < d_width; x++) {
				for (int y = 0; y < d_height; y++) {
					if (vertex[x, y] == 1) {
						vertex[x, y] = 2;
					}
				}
			}
		}
	}
}
