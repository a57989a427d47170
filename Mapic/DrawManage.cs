/*
 * Draws door marks on the edges of one map cell, with pixel corners at cellWidth * x and
 * cellHeight * y. A cell byte keeps Wall bits in its low four bits and Door bits in its high four.
 * DrawDoor tests only the Door bits and draws each set side in turn, so one call can mark up to
 * four edges. The enums below define those bits and the option sets read elsewhere, such as D_Mode
 * for Form_newMap.
 */
using System;
using System.Drawing;

namespace Mapic {
	public static class DrawManage {
		/// <summary>
		/// Returns without drawing when g or p is null, and draws nothing for a type other than the
		/// two handled cases. x and y are cell indices, not pixels: cell (2,1) at 20x20 spans
		/// pixels 40..60 across and 20..40 down.
		/// </summary>
		public static void DrawDoor(Graphics g, Pen p, byte data, int x, int y, int cellWidth, int cellHeight, DoorType type) {
			Point[] vertices;

			if (g == null || p == null) { return; }

			// North BlockDoor is a six-point polyline along the top edge. It steps 2 px into the
			// cell 3 px from each corner and runs between those steps, giving a notched bar. For
			// cellWidth 20, x 1, y 0 the points are (20,0),(23,0),(23,2),(37,2),(37,0),(40,0).
			if ((data & (byte)Door.North) == (byte)Door.North) {
				switch (type) {
					case DoorType.BlockDoor:
						vertices = new Point[6];
						vertices[0] = new Point(cellWidth * (x + 0), cellHeight * (y + 0));
						vertices[1] = new Point(cellWidth * (x + 0) + 3, cellHeight * (y + 0));
						vertices[2] = new Point(cellWidth * (x + 0) + 3, cellHeight * (y + 0) + 2);
						vertices[3] = new Point(cellWidth * (x + 1) - 3, cellHeight * (y + 0) + 2);
						vertices[4] = new Point(cellWidth * (x + 1) - 3, cellHeight * (y + 0));
						vertices[5] = new Point(cellWidth * (x + 1), cellHeight * (y + 0));
						g.DrawLines(p, vertices);
						break;
					// OpenDoor leaves the middle third of the edge open. It draws one hook from
					// the corner to one third with a 2 px inward tick, and another from two thirds
					// to the far corner. Integer division sets the split, so cellWidth 20 at x 0
					// gives (0,0)-(6,0)-(6,2) and (13,2)-(13,0)-(20,0).
					case DoorType.OpenDoor:
						vertices = new Point[3];
						vertices[0] = new Point(cellWidth * (x + 0), cellHeight * (y + 0));
						vertices[1] = new Point(cellWidth * (x + 0) + cellWidth / 3, cellHeight * (y + 0));
						vertices[2] = new Point(cellWidth * (x + 0) + cellWidth / 3, cellHeight * (y + 0) + 2);
						g.DrawLines(p, vertices);
						// The same array is refilled for the second hook, since DrawLines has
						// already drawn the first.
						vertices[0] = new Point(cellWidth * (x + 0) + (cellWidth * 2) / 3, cellHeight * (y + 0) + 2);
						vertices[1] = new Point(cellWidth * (x + 0) + (cellWidth * 2) / 3, cellHeight * (y + 0));
						vertices[2] = new Point(cellWidth * (x + 1), cellHeight * (y + 0));
						g.DrawLines(p, vertices);
						break;
				}
			}
			// East edge at cellWidth * (x + 1). The inward step is -2 in x, and OpenDoor splits
			// the height at cellHeight / 3 and 2 * cellHeight / 3.
			if ((data & (byte)Door.East) == (byte)Door.East) {
				switch (type) {
					case DoorType.BlockDoor:
						vertices = new Point[6];
						vertices[0] = new Point(cellWidth * (x + 1), cellHeight * (y + 0));
						vertices[1] = new Point(cellWidth * (x + 1), cellHeight * (y + 0) + 3);
						vertices[2] = new Point(cellWidth * (x + 1) - 2, cellHeight * (y + 0) + 3);
						vertices[3] = new Point(cellWidth * (x + 1) - 2, cellHeight * (y + 1) - 3);
						vertices[4] = new Point(cellWidth * (x + 1), cellHeight * (y + 1) - 3);
						vertices[5] = new Point(cellWidth * (x + 1), cellHeight * (y + 1));
						g.DrawLines(p, vertices);
						break;
					case DoorType.OpenDoor:
						vertices = new Point[3];
						vertices[0] = new Point(cellWidth * (x + 1), cellHeight * (y + 0));
						vertices[1] = new Point(cellWidth * (x + 1), cellHeight * (y + 0) + cellHeight / 3);
						vertices[2] = new Point(cellWidth * (x + 1) - 2, cellHeight * (y + 0) + cellHeight / 3);
						g.DrawLines(p, vertices);
						vertices[0] = new Point(cellWidth * (x + 1) - 2, cellHeight * (y + 0) + (cellHeight * 2) / 3);
						vertices[1] = new Point(cellWidth * (x + 1), cellHeight * (y + 0) + (cellHeight * 2) / 3);
						vertices[2] = new Point(cellWidth * (x + 1), cellHeight * (y + 1));
						g.DrawLines(p, vertices);
						break;
				}
			}
			// South edge at cellHeight * (y + 1), with the inward step -2 in y. Otherwise it
			// matches the North shapes point for point.
			if ((data & (byte)Door.South) == (byte)Door.South) {
				switch (type) {
					case DoorType.BlockDoor:
						vertices = new Point[6];
						vertices[0] = new Point(cellWidth * (x + 0), cellHeight * (y + 1));
						vertices[1] = new Point(cellWidth * (x + 0) + 3, cellHeight * (y + 1));
						vertices[2] = new Point(cellWidth * (x + 0) + 3, cellHeight * (y + 1) - 2);
						vertices[3] = new Point(cellWidth * (x + 1) - 3, cellHeight * (y + 1) - 2);
						vertices[4] = new Point(cellWidth * (x + 1) - 3, cellHeight * (y + 1));
						vertices[5] = new Point(cellWidth * (x + 1), cellHeight * (y + 1));
						g.DrawLines(p, vertices);
						break;
					case DoorType.OpenDoor:
						vertices = new Point[3];
						vertices[0] = new Point(cellWidth * (x + 0), cellHeight * (y + 1));
						vertices[1] = new Point(cellWidth * (x + 0) + cellWidth / 3, cellHeight * (y + 1));
						vertices[2] = new Point(cellWidth * (x + 0) + cellWidth / 3, cellHeight * (y + 1) - 2);
						g.DrawLines(p, vertices);
						vertices[0] = new Point(cellWidth * (x + 0) + (cellWidth * 2) / 3, cellHeight * (y + 1) - 2);
						vertices[1] = new Point(cellWidth * (x + 0) + (cellWidth * 2) / 3, cellHeight * (y + 1));
						vertices[2] = new Point(cellWidth * (x + 1), cellHeight * (y + 1));
						g.DrawLines(p, vertices);
						break;
				}
			}
			// West edge at cellWidth * x, with the inward step +2 in x. Otherwise it matches the
			// East shapes.
			if ((data & (byte)Door.West) == (byte)Door.West) {
				switch (type) {
					case DoorType.BlockDoor:
						vertices = new Point[6];
						vertices[0] = new Point(cellWidth * (x + 0), cellHeight * (y + 0));
						vertices[1] = new Point(cellWidth * (x + 0), cellHeight * (y + 0) + 3);
						vertices[2] = new Point(cellWidth * (x + 0) + 2, cellHeight * (y + 0) + 3);
						vertices[3] = new Point(cellWidth * (x + 0) + 2, cellHeight * (y + 1) - 3);
						vertices[4] = new Point(cellWidth * (x + 0), cellHeight * (y + 1) - 3);
						vertices[5] = new Point(cellWidth * (x + 0), cellHeight * (y + 1));
						g.DrawLines(p, vertices);
						break;
					case DoorType.OpenDoor:
						vertices = new Point[3];
						vertices[0] = new Point(cellWidth * (x + 0), cellHeight * (y + 0));
						vertices[1] = new Point(cellWidth * (x + 0), cellHeight * (y + 0) + cellHeight / 3);
						vertices[2] = new Point(cellWidth * (x + 0) + 2, cellHeight * (y + 0) + cellHeight / 3);
						g.DrawLines(p, vertices);
						vertices[0] = new Point(cellWidth * (x + 0) + 2, cellHeight * (y + 0) + (cellHeight * 2) / 3);
						vertices[1] = new Point(cellWidth * (x + 0), cellHeight * (y + 0) + (cellHeight * 2) / 3);
						vertices[2] = new Point(cellWidth * (x + 0), cellHeight * (y + 1));
						g.DrawLines(p, vertices);
						break;
				}
			}
		}
	}

	/// <summary>
	/// 壁情報を表します
	/// </summary>
	[Flags]
	public enum Wall : byte {
		/// <summary>
		/// Wall uses bits 1..8 and Door uses 16..128, so both fit one cell byte without overlap. A
		/// north wall with an east door is 1 | 32 = 33.
		/// </summary>
		North = 1,
		East = 2,
		South = 4,
		West = 8
	}

	/// <summary>
	/// ドア情報を表します
	/// </summary>
	[Flags]
	public enum Door : byte {
		North = 16,
		East = 32,
		South = 64,
		West = 128,
	}

	/// <summary>
	/// 複製時の扉の作り方を指定します
	/// </summary>
	public enum DoorType {
		/// <summary>
		/// Selects the shape DrawDoor draws: BlockDoor a notched bar, OpenDoor two hooks around a
		/// gap.
		/// </summary>
		BlockDoor,
		OpenDoor,
	}

	/// <summary>
	/// 軸ラベルを表示する辺を表します
	/// </summary>
	[Flags]
	public enum MapAxisDisp {
		/// <summary>
		/// Flags, so sides combine; top plus left is 1 | 8 = 9.
		/// </summary>
		MAD_TOP = 1,
		MAD_RIGHT = 2,
		MAD_BOTTOM = 4,
		MAD_LEFT = 8
	}

	/// <summary>
	/// ダイアログの作成対象を特定します
	/// </summary>
	public enum D_Mode {
		/// <summary>
		/// Form_newMap keeps this as an int in Mode and casts it back in InitForm and in its close
		/// handler.
		/// </summary>
		NewMap = 1,
		Shift = 2,
		CellSize = 3,
		Preview = 4,
		Resize = 5
	}
}
