/*
 * Models a rectangle whose edges count as inside, with Right = Left + Width and Bottom = Top +
 * Height. GetDistance gives the Manhattan distance from a point to the rectangle, and 0 for points
 * inside it or on its edges.
 */
namespace Mapic
{
    class Room
    {
        private int left;
        private int top;
        private int width;
        private int height;
        public int Left
        {
            get { return left; }
        }
        public int Top
        {
            get { return top; }
        }
        public int Width
        {
            get { return width; }
        }
        public int Height
        {
            get { return height; }
        }
        public int Right
        {
            get { return left + width; }
        }
        public int Bottom
        {
            get { return top + height; }
        }
        public Room(int x, int y, int width, int height)
        {
            left = x;
            top = y;
            this.width = width;
            this.height = height;
        }
        public bool IsRoom(int x, int y)
        {
            // Edges are inclusive: Room(2,3,4,5) has Right 6 and Bottom 8, so (6,8) is inside.
            if (x < left || x > Right || y < top || y > Bottom)
            { return false; }
            else
            { return true; }
        }
        public int GetDistance(int x, int y)
        {
            if (IsRoom(x, y)) { return 0; }
            // The point lies within the room's horizontal span, so only the vertical gap counts.
            if (x >= left && x <= Right )
            {
                if (y < top) { return top - y; }
                else { return y - Bottom; }
            }
            else if (y >= top && y <= Bottom)
            {
                if (x < left) { return left - x; }
                else { return x - Right; }
            }
            // The point is off a corner, so both gaps add: (0,0) against Room(2,3,4,5) gives 2 + 3
            // = 5.
            int a, b;
            if (x < left) { a = left - x; }
            else { a = x - Right; }
            if (y < top) { b = top - y; }
            else { b = y - Bottom; }
            return a + b;
        }
    }
}
