/*
 * Models an inclusive grid rectangle from corner (x, y) to corner (dx, dy). It provides point,
 * rectangle and overlap tests, plus an Enlarge step that clamps to adjustable per-axis limits.
 */
using SLua;

namespace RogueLib
{
	[CustomLuaClass]
    public class RECT
    {
		protected int _x;
	   	protected int _y;
	   	protected int _dx;
	   	protected int _dy;
		protected int _minX;
		protected int _minY;
		protected int _maxX;
		protected int _maxY;
		
        public RECT() : this(0, 0, 0, 0)
        {
        }
        public RECT(POINT p) : this(p.x, p.y, p.x, p.y)
        {
        }
		/// <summary>
		/// The limits start at 1..37 and 1..59, but they are set after the corners and not applied
		/// here; only Enlarge clamps to them.
		/// </summary>
		public RECT(int x, int y, int dx, int dy)
		{
			_x = x; 
			_y = y; 
			_dx = dx; 
			_dy = dy; 
			minX = 1;
			minY = 1;
			maxX = 37;
			maxY = 59;
		}

		public int x { get { return _x; } set { _x = value; } }
	   	public int y { get { return _y; } set { _y = value; } }
	   	public int dx { get { return _dx; } set { _dx = value; } }
	   	public int dy { get { return _dy; } set { _dy = value; } }
	   	public int minX { get { return _minX; } set { _minX = value; } }
	   	public int minY { get { return _minY; } set { _minY = value; } }
	   	public int maxX { get { return _maxX; } set { _maxX = value; } }
	   	public int maxY { get { return _maxY; } set { _maxY = value; } }

		/// <summary>
		/// Moves each corner outward by sx and sy, then clamps every coordinate on its own. For
		/// example, (2, 3)-(10, 12) with Enlarge(2, 3) becomes (0, 0)-(12, 15), which is clamped to
		/// (1, 1)-(12, 15).
		/// </summary>
		public void	Enlarge(int sx, int sy)
		{
			_x -= sx;
			_y -= sy;
			_dx += sx;
			_dy += sy;
			if(_x < _minX)	_x = _minX; else if(_x > _maxX) 	_x = _maxX;
			if(_y < _minY)	_y = _minY; else if(_y > _maxY) 	_y = _maxY;
			if(_dx < _minX)	_dx = _minX; else if(_dx > _maxX) 	_dx = _maxX;
			if(_dy < _minY)	_dy = _minY; else if(_dy > _maxY) 	_dy = _maxY;
		}
		public bool InRect(POINT p)
		{
			return InRect(p.x, p.y);
		}
		public bool InRect(int x, int y)
		{
			return _x <= x && x <= _dx && _y <= y && y <= _dy;
		}
		public bool InRect(RECT r)
		{
			return InRect(r.x, r.y, r.dx, r.dy);
		}
		public bool InRect(POINT p1, POINT p2)
		{
			return InRect(p1.x, p1.y, p2.x, p2.y);
		}
		/// <summary>
		/// This is an overlap test, not a containment test: it is true when the two inclusive
		/// rectangles share any cell, so a single shared edge counts.
		/// </summary>
		public bool InRect(int x, int y, int dx, int dy)
		{
			return _x <= dx && x <= _dx && _y <= dy && y <= _dy;
		}

		public override string ToString() { return "(" + _x + ", " + _y + ")-(" + _dx + ", " + _dy + ")"; }
    }
}
