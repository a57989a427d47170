/*
 * Holds a grid map as three parallel byte layers (wall, floor, area) indexed [x, y], plus a
 * bounded undo history and arrow fields for drawing. SetMap must run first, because every other
 * method reads the arrays and the dimensions it sets. Writes made directly to the public arrays
 * are recorded only when PushUndoStack is called afterwards; Shift records its own snapshot.
 * SetDataBinary, ResizeMap and Clear restart the history with the resulting map as its only entry.
 * GetDataBinary and SetDataBinary convert the layers to and from a flat byte array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Mapic;

namespace Mapic
{
    public class MapData
    {
        private int d_width;
        private int d_height;
        public byte[,] Wall;
        public byte[,] Floor;
        public byte[,] Area;

        /// <summary>
        /// Snapshots are stored flat in triples of wall, floor and area, so snapshot k occupies
        /// indices 3k, 3k+1 and 3k+2.
        /// </summary>
        private List<byte[,]> undoStack;
        /// <summary>
        /// Counts the snapshots up to and including the one that matches the current layers. The
        /// current state is snapshot pointer-1, and any entries beyond it are redo states.
        /// </summary>
        private int undoStackPointer;
        /// <summary>
        /// Maximum number of snapshots kept, the current one included, so 11 allows 10 undo steps.
        /// </summary>
        private int MAX_UNDO;


        public int Width {
            get { return this.d_width; }
        }
        public int Height
        {
            get { return this.d_height; }
        }

        /// <summary>
        /// True when at least one snapshot precedes the current one.
        /// </summary>
        public bool CanUndo
        {
            get {
                if (this.undoStackPointer <= 1) {
                    return false;
                }
                else {
                    return true;
                }
            }
        }

        /// <summary>
        /// True when snapshots left over from earlier undos remain past the current one.
        /// </summary>
        public bool CanRedo {
            get {
                if (this.undoStackPointer >= undoStack.Count / 3) {
                    return false;
                }
                else {
                    return true;
                }
            }
        }

        public int UndoLimit {
            get {
                return this.MAX_UNDO - 1;
            }

            // Negative values are ignored. The redo tail is dropped first; then, if more snapshots
            // remain than the new limit plus one, the oldest are removed. E.g. pointer 8 with 10
            // snapshots and a limit of 4 trims to 8 snapshots, then drops 3, leaving 5 with the
            // pointer at 5.
            set {
                if (value >= 0) {
                    int v = value+1;
                    
                    if (this.undoStackPointer * 3 < undoStack.Count) {
                        undoStack.RemoveRange(
                            this.undoStackPointer * 3, 
                            undoStack.Count - this.undoStackPointer * 3
                        );
                    }

                    if (this.undoStackPointer > v) {
                        undoStack.RemoveRange(0, (this.undoStackPointer - v) * 3);
                        this.undoStackPointer = this.undoStack.Count / 3;
                    }

                    this.MAX_UNDO = v;
                }
            }
        }

        #region "描画オプション"

        public bool DrawArrowFlag;
        private int arrowDirection;

        public int ArrowX;
        public int ArrowY;

        public int ArrowDirection {
            get {
                return this.arrowDirection % 4;
            }
            // Normalizes any integer to 0..3, so -1 becomes 3 and 6 becomes 2.
            set {
                while (value < 0) {
                    value += 4;
                }
                this.arrowDirection = value % 4;
            }
        }

        #endregion

        #region "コンストラクタ"

        public MapData()
        {
            this.undoStack = new List<byte[,]>();
            this.undoStackPointer = 0;
            this.MAX_UNDO = 11;
        }
        #endregion

        #region "マップ配列操作系"

        public void SetMap(int x, int y)
        {
            this.d_width = x;
            this.d_height = y;
            this.Wall = new byte[x, y];
            this.Floor = new byte[x, y];
            this.Area = new byte[x, y];
            // Records the blank map as a snapshot appended to whatever history already exists.
            this.PushUndoStack();
        }

        /// <summary>
        /// Layout: a width byte, a height byte, then all Area cells, then Floor, then Wall, each
        /// walked with x outer and y inner. Width and height are cast to byte. A 2 by 3 map gives 2
        /// + 3*6 = 20 bytes.
        /// </summary>
        public byte[] GetDataBinary()
        {
            try
            {
                List<byte> data = new List<byte>();
                data.Add((byte)d_width);
                data.Add((byte)d_height);
                for (int i = 0; i < d_width; i++) {
                    for (int j = 0; j < d_height; j++) {
                        data.Add(this.Area[i, j]);
                    }
                }
                for (int i = 0; i < d_width; i++) {
                    for (int j = 0; j < d_height; j++) {
                        data.Add(this.Floor[i, j]);
                    }
                }
                for (int i = 0; i < d_width; i++) {
                    for (int j = 0; j < d_height; j++) {
                        data.Add(this.Wall[i, j]);
                    }
                }

                return data.ToArray();
            }
            catch
            {
                throw;
            }
        }

        /// <summary>
        /// Reads the GetDataBinary layout into the existing arrays, which must be at least as large
        /// as the stored size; Width and Height are not changed. Any exception, such as running out
        /// of data or past the arrays, returns false.
        /// </summary>
        public bool SetDataBinary(byte[] data)
        {
            try
            {
                int x = data[0];        // 横幅
                int y = data[1];        // 縦幅

                int counter = 2;
                for (int i = 0; i < x; i++) {
                    for (int j = 0; j < y; j++) {
                        this.Area[i, j] = data[counter++];
                    }
                }

                for (int i = 0; i < x; i++) {
                    for (int j = 0; j < y; j++) {
                        // A floor byte above 123 aborts the load with false, after Area cells and
                        // earlier Floor cells have already been overwritten.
                        if (data[counter] > 123) {
                            return false;
                        }
                        this.Floor[i, j] = data[counter++];
                    }
                }

                for (int i = 0; i < x; i++) {
                    for (int j = 0; j < y; j++) {
                        this.Wall[i, j] = data[counter++];
                    }
                }

                // A successful load replaces the history with the loaded map as its only snapshot.
                this.undoStack.Clear();
                this.undoStackPointer = 0;
                this.PushUndoStack();


                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Clones the layers so that later edits to the live arrays leave the snapshot intact. When
        /// the history is full, the pointer already equals the snapshot count, so there is no redo
        /// tail; the oldest triple is dropped and the pointer stays. Otherwise the redo tail is
        /// discarded before appending, so an edit made after an undo forgets the undone states.
        /// </summary>
        public void PushUndoStack()
        {
            byte[,] wallClone = (byte[,])this.Wall.Clone();
            byte[,] floorClone = (byte[,])this.Floor.Clone();
            byte[,] areaClone = (byte[,])this.Area.Clone();

            if (this.undoStackPointer >= MAX_UNDO) {
                undoStack.RemoveRange(0, 3);
                undoStack.Add(wallClone);
                undoStack.Add(floorClone);
                undoStack.Add(areaClone);
            }
            else {
                undoStack.RemoveRange(this.undoStackPointer*3, undoStack.Count-this.undoStackPointer*3);
                undoStack.Add(wallClone);
                undoStack.Add(floorClone);
                undoStack.Add(areaClone);
                this.undoStackPointer++;
            }
        }

        public bool Undo()
        {
            if (this.undoStackPointer <= 1) {
                return false;
            }

            // Steps back and loads snapshot pointer-1; e.g. pointer 3 becomes 2 and indices 3..5
            // (snapshot 1) are copied. Copies are taken so that the stored snapshot survives
            // further edits.
            this.undoStackPointer--;
            this.Wall = (byte[,])this.undoStack[this.undoStackPointer * 3 - 3].Clone();
            this.Floor = (byte[,])this.undoStack[this.undoStackPointer * 3 - 2].Clone();
            this.Area = (byte[,])this.undoStack[this.undoStackPointer * 3 - 1].Clone();

            return true;
        }

        public bool Redo()
        {
            if (this.undoStackPointer >= this.undoStack.Count / 3) {
                return false;
            }

            // Moves forward one snapshot and loads a copy of it, as Undo does.
            this.undoStackPointer++;
            this.Wall = (byte[,])this.undoStack[this.undoStackPointer * 3 - 3].Clone();
            this.Floor = (byte[,])this.undoStack[this.undoStackPointer * 3 - 2].Clone();
            this.Area = (byte[,])this.undoStack[this.undoStackPointer * 3 - 1].Clone();

            return true;
        }

        public void Shift(int x, int y)
        {
            // Offsets are brought into 0..size-1 first, which needs nonzero Width and Height.
            while (x < 0) {
                x += this.d_width;
            }
            x %= this.d_width;

            while (y < 0) {
                y += this.d_height;
            }
            y %= this.d_height;

            byte[,] wallClone = new byte[this.d_width, this.d_height];
            byte[,] floorClone = new byte[this.d_width, this.d_height];
            byte[,] areaClone = new byte[this.d_width, this.d_height];

            for (int i = 0; i < d_width; i++) {
                for (int j = 0; j < d_height; j++)
                {
                    // Each new cell (i, j) takes the old cell at (i - x, j + y) with wraparound,
                    // so content moves +x along the first index and -y along the second. With
                    // width 5 and x = 1, new column 1 holds old column 0.
                    int i_new = (i - x) % this.d_width;
                    if (i_new < 0) {
                        i_new += this.d_width;
                    }
                    int j_new = (j + y) % this.d_height;
                    if (j_new < 0)
                    {
                        j_new += this.d_height;
                    }
                    
                    wallClone[i, j] = this.Wall[i_new, j_new];
                    floorClone[i, j] = this.Floor[i_new, j_new];
                    areaClone[i, j] = this.Area[i_new, j_new];
                }
            }

            this.Wall = wallClone;
            this.Floor = floorClone;
            this.Area = areaClone;

            this.PushUndoStack();
        }

        /// <summary>
        /// Columns stay anchored at x = 0. With origin 1, rows stay anchored at y = 0; otherwise
        /// they are anchored at the high end. E.g. shrinking height 5 to 3 keeps old rows 2..4 as
        /// new rows 0..2, and growing it to 7 puts old rows 0..4 into rows 2..6. New cells start at
        /// zero.
        /// </summary>
        public void ResizeMap(int x ,int y, int origin)
        {
            byte[,] wallClone = new byte[x, y];          
            byte[,] floorClone = new byte[x, y];
            byte[,] areaClone = new byte[x, y];

            for (int i = 0; i < Math.Min(x, this.d_width); i++) {
                for (int j = 1; j <= Math.Min(y, this.d_height); j++) {
                    switch (origin) {
                        case 1:
                            areaClone[i, j-1] = this.Area[i, j-1];
                            floorClone[i, j-1] = this.Floor[i, j-1];
                            wallClone[i, j-1] = this.Wall[i, j-1];
                            break;

                        default:
                            areaClone[i, y-j] = this.Area[i, this.d_height-j];
                            floorClone[i, y-j] = this.Floor[i, this.d_height-j];
                            wallClone[i, y-j]  = this.Wall[i, this.d_height-j];
                            break;
                    }
                }
            }

            this.d_width = x;
            this.d_height = y;
            this.Wall = wallClone;
            this.Floor = floorClone;
            this.Area = areaClone;

            // The history restarts because older snapshots have the previous dimensions, which
            // Undo would load without updating Width and Height.
            undoStack.Clear();
            undoStackPointer = 0;
            this.PushUndoStack();
        }

        public void Clear()
        {
            // Zeroes the three layers in place, keeping the current size.
            for (int i = 0; i < d_width; i++) {
                for (int j = 0; j < d_height; j++) {
                    this.Wall[i, j] = 0;
                    this.Floor[i, j] = 0;
                    this.Area[i, j] = 0;
                }
            }

            // The cleared map is the first snapshot of a fresh history.
            this.undoStack.Clear();
            this.undoStackPointer = 0;
            this.PushUndoStack();
        }
        #endregion
    }
}
