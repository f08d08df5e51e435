/*
 * Defines an integer grid coordinate with value equality, arithmetic operators, direction helpers
 * and map-bounds checks. Subclasses attach an int, string or DIRECTION payload to the same x and
 * y. Equality, hashing and == compare only x and y, so a subclass instance equals a plain POINT at
 * the same place whatever its payload. POINTHelper offers the same bounds checks on bare ints and
 * clamps a square range to the maze bounds.
 */
using System;
using SLua;

namespace RogueLib
{
	[CustomLuaClass]
    public class POINT : System.ICloneable
	{
		protected int _x;
		protected int _y;

        public POINT() : this(0, 0)
        {
        }
		public POINT(POINT p) : this(p.x, p.y)
		{
		}
		public POINT(int x, int y)
		{
			_x = x; 
			_y = y; 
		}
        /// <summary>
        /// Indexed as [y + 1, x + 1], so a negative y selects the north row; ToDir relies on this
        /// layout.
        /// </summary>
        static DIRECTION[,] pos2dir = new DIRECTION[, ] {
            {DIRECTION.NORTHWEST, DIRECTION.NORTH, DIRECTION.NORTHEAST},
            {DIRECTION.WEST,      DIRECTION.NONE,  DIRECTION.EAST     },
            {DIRECTION.SOUTHWEST, DIRECTION.SOUTH, DIRECTION.SOUTHEAST},
        };

		public int x { get { return _x; } set { _x = value; } }
		public int y { get { return _y; } set { _y = value; } }

		public void Set(POINT p)
		{
			_x = p.x;
			_y = p.y;
		}
		public void Set(int x, int y)
		{
			_x = x;
			_y = y;
		}

        public void Clear()
        {
            _x = 0;
            _y = 0;
        }
		/// <summary>
		/// d is used directly as a row of DirectionHelper.vec8, unlike the + operator, which first
		/// converts a DIRECTION with ConvDirectionToIndex.
		/// </summary>
		public void AddDirectionVec8(int d)
		{
			_x += DirectionHelper.vec8[d, 0];
			_y += DirectionHelper.vec8[d, 1];
		}

        public override int GetHashCode()
        {
            // unchecked keeps the multiply from throwing in a checked context. For (1, 2) the hash
            // is 397 ^ 2 = 399. It uses the same two fields as Equals, so equal points hash alike.
            return unchecked((_x * 397) ^ _y);
        }
		/// <summary>
		/// a must not be null: it is dereferenced without a check, unlike the object overload and
		/// ==.
		/// </summary>
		public bool Equals(POINT a)
		{
			return a._x == _x && a._y == _y;
		}
		public bool Equals(int x, int y)
		{
			return _x == x && _y == y;
		}
        public override bool Equals(object obj)
        {
            var a = obj as POINT;
            if(a == null)
                return false;
			return a._x == _x && a._y == _y;
        }

        public bool IsZero { get { return _x == 0 && _y == 0; } }

		public override string ToString() { return "(" + _x + ", " + _y + ")"; }

		/// <summary>
		/// Maps a unit offset to a compass direction: (1, -1) reads pos2dir[0, 2], which is
		/// NORTHEAST. Any component outside -1..1 gives NONE, and so does (0, 0).
		/// </summary>
		public DIRECTION ToDir()
		{
			if(_y < -1 || _y > 1 || _x < -1 || _x > 1)
				return DIRECTION.NONE;
			return pos2dir[_y + 1, _x + 1];
		}

		public float Length()
		{ 
			return (float)Math.Sqrt(x * x + y * y);
		}

		public object Clone() { return new POINT(x, y); }

		/// <summary>
		/// Inclusive bounds are x 2..40 and y 4..64, the same limits used by POINTHelper.InMapPoint
		/// and CalcLeftTopRightBottom.
		/// </summary>
		public bool	InMapPoint()	// マップ範囲（迷路）
		{ 
			return !(_x < 2 || _x > 40 || _y < 4 || _y > 64); 
		}
		public bool	InMapArray()	// マップ範囲（配列）
		{ 
			return !(_x < 0 || _x >= MAP.CONST.MAX_WIDTH || _y < 0 || _y >= MAP.CONST.MAX_HEIGHT); 
		}

		public static POINT operator + (POINT a, POINT b) 
		{
			return new POINT(a._x + b._x, a._y + b._y);
		}
		public static POINT operator - (POINT a, POINT b) 
		{
			return new POINT(a._x - b._x, a._y - b._y);
		}
		public static POINT operator + (POINT a, DIRECTION d) 
		{
			var i = DirectionHelper.ConvDirectionToIndex(d);
			return new POINT(a.x + DirectionHelper.vec8[i, 0], a.y + DirectionHelper.vec8[i, 1]);
		}
		/// <summary>
		/// The object casts turn the null checks into reference comparisons instead of recursing
		/// into this operator.
		/// </summary>
		public static bool operator == (POINT a, POINT b)
		{
			if(ReferenceEquals(a, b)) 
				return true;
			if((object)a == null || (object)b == null) 
				return false;
			return a._x == b._x && a._y == b._y;
		}
		public static bool operator != (POINT a, POINT b)
		{
			return !(a == b);
		}
	}
}

namespace RogueLib
{
	[CustomLuaClass]
	public class POINTINT : POINT
	{
		private int _v;

        public POINTINT() : this(0, 0, 0)
        {
        }
		public POINTINT(POINTINT p) : this(p.Point.x, p.Point.y, p.Value)
		{
		}
		public POINTINT(int x, int y, int v)
		{
			_x = x; 
			_y = y; 
			_v = v; 
		}
		public void Set(POINTINT p)
		{
			_x = p._x; 
			_y = p._y; 
			_v = p._v; 
		}

		/// <summary>
		/// The getter returns a new POINT, so changing the result does not move this instance. The
		/// setter copies x and y and keeps the payload.
		/// </summary>
		public POINT Point { get { return new POINT(_x, _y); } set { base.Set(value); } }
		public int Value { get { return _v; } set { _v = value; } }
	}

	[CustomLuaClass]
	public class POINTSTRING : POINT
	{
		private string _v;

        public POINTSTRING() : this(0, 0, string.Empty)
        {
        }
		public POINTSTRING(POINTSTRING p) : this(p._x, p._y, p._v)
		{
		}
		public POINTSTRING(int x, int y, string v)
		{
			_x = x; 
			_y = y; 
			_v = v; 
		}
		public void Set(POINTSTRING p)
		{
			_x = p._x; 
			_y = p._y; 
			_v = p._v; 
		}

		public POINT Point { get { return new POINT(_x, _y); } set { base.Set(value); } }
		public string Value { get { return _v; } set { _v = value; } }
	}

	public class POINTDIRECTION : POINT
	{
		private DIRECTION _d;

        public POINTDIRECTION() : this(0, 0, DIRECTION.NONE)
        {
        }
		public POINTDIRECTION(POINTDIRECTION p) : this(p._x, p._y, p._d)
		{
		}
		public POINTDIRECTION(int x, int y, DIRECTION d)
		{
			_x = x; 
			_y = y; 
			_d = d; 
		}
		public void Set(POINTDIRECTION p)
		{
			_x = p._x; 
			_y = p._y; 
			_d = p._d; 
		}

		public POINT Point { get { return new POINT(_x, _y); } set { base.Set(value); } }
		public DIRECTION Direction { get { return _d; } set { _d = value; } }
	}

	[CustomLuaClass]
	public static class POINTHelper
	{
        /// <summary>
        /// Clamps only the low side of leftTop and the high side of rightBottom to the maze bounds.
        /// For example, target (3, 5) with range 2 gives leftTop (1, 3), clamped to (2, 4), and
        /// rightBottom (5, 7), which is unchanged.
        /// </summary>
        public static void CalcLeftTopRightBottom(POINT target, int range, out POINT leftTop, out POINT rightBottom)
		{
			leftTop = new POINT(target.x - range, target.y - range);
			rightBottom = new POINT(target.x + range, target.y + range);
			if(leftTop.x < 2)
			   leftTop.x = 2;
			if(leftTop.y < 4)
			   leftTop.y = 4;
			if(rightBottom.x > 40)
				rightBottom.x = 40;
			if(rightBottom.y > 64)
				rightBottom.y = 64;
		}

        public static bool InMapPoint(int x, int y)
		{ 
			return !(x < 2 || x > 40 || y < 4 || y > 64); 
		}
		public static bool InMapArray(int x, int y)
		{ 
			return !(x < 0 || x >= MAP.CONST.MAX_WIDTH || y < 0 || y >= MAP.CONST.MAX_HEIGHT); 
		}

		public static POINT CreatePoint(int x, int y)
		{
			return new POINT(x, y);
		}
	}
}
