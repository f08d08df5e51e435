/*
 * Mutable integer grid point whose set and move methods change it in place and return the same
 * object for chaining; the copy constructor is how callers get an independent point before moving
 * it. Equality, through both Equals overloads and the == and != operators, compares coordinates
 * rather than references.
 */
using System;
using System.Linq;
using System.Text;

namespace RogueLib.MAP.Generator
{
	public class CPOINT
	{
		public int x;
		public int y;
		
		public CPOINT(){
			this.x = 0;
			this.y = 0;
		}
		
		public CPOINT(CPOINT obj){
			this.x = obj.x;
			this.y = obj.y;
		}
		
		public CPOINT(int _x, int _y)
		{
			this.x = _x;
			this.y = _y;
		}

	    public override bool Equals(Object obj)
	    {
	        if (obj == null)
	            return false;
	        CPOINT pObj = obj as CPOINT;
	        if (((object)pObj)==null)
	            return false;
	 
	        return (x == pObj.x) && (y == pObj.y);
		}

	    public bool Equals(CPOINT p)
	    {
	        if ((object)p == null)
	            return false;
	 
	        return (x == p.x) && (y == p.y);
	    }

	    public override int GetHashCode()
	    {
	        // Equal points give equal hashes, as Equals requires; for example (2,3) and (3,2) both
	        // hash to 1.
	        return x ^ y;
		}

		public CPOINT setPoint(int _x, int _y){
			x = _x;
			y = _y;
			return this;
		}

		public CPOINT moveDifference(int _x, int _y){
			x += _x;
			y += _y;
			return this;
		}
		public CPOINT moveHorizontal(int _x){
			x += _x;
			return this;
		}
		
		public CPOINT moveVertical(int _y){
			y += _y;
			return this;
		}

		public override string ToString(){
			StringBuilder sb = new StringBuilder();
			sb.Append("x,y:")
				 .Append(this.x).Append(",")
				 .Append(this.y);
			return sb.ToString();
		}

		/// <summary>
		/// Reads both operands' fields, so comparing with null throws NullReferenceException
		/// instead of returning false.
		/// </summary>
		public static bool operator == (CPOINT a, CPOINT b){ 
			return a.x == b.x && a.y == b.y;
		}
		
		public static bool operator != (CPOINT a, CPOINT b){ 
			return a.x != b.x || a.y != b.y;
		}

	}

}
