/*
 * Integer rectangle for map layout that stores its inclusive far corner (dx, dy) and its centre
 * (cx, cy) beside its origin and size; setRect fills them and the move methods shift all three
 * together. It tests overlap with another rectangle or with a straight segment, and it gives the
 * midpoints of its edges.
 */
using System;
namespace RogueLib.MAP.Generator
{
	class CRECT
	{
		public int x;
		public int y;
		public int w;
		public int h;
		
		public int dx;
		public int dy;
		public int cx;
		public int cy;
		
		public CRECT(){
		}
		
		public CRECT(CRECT _rect){
			this.x = _rect.x;
			this.y = _rect.y;
			this.w = _rect.w;
			this.h = _rect.h;
			this.dx = _rect.dx;
			this.dy = _rect.dy;
			this.cx = _rect.cx;
			this.cy = _rect.cy;
		}

		/// <summary>
		/// Counts as a hit when the rectangles overlap or lie fewer than 4 cells apart on both
		/// axes: with rectArea.dx 5, this.x 8 collides but this.x 9 does not.
		/// </summary>
		public bool isCollision(CRECT rectArea){
			if(
				this.x < rectArea.dx+4 && 
				rectArea.x-4 < this.dx && 
				this.y < rectArea.dy+4 &&
				rectArea.y-4 <this.dy
			){
				return true;
			}				
			return false;
		}

		public bool isCollision(CPOINT p, CPOINT q){

			CRECT hallwayArea = new CRECT();
			hallwayArea.x  = Math.Min(p.x,q.x);
			hallwayArea.y  = Math.Min(p.y,q.y);
			hallwayArea.dx = Math.Max(p.x, q.x);
			hallwayArea.dy = Math.Max(p.y, q.y);
			// A vertical or horizontal segment is widened by one cell on each side, so (5,2)-(5,9)
			// tests the box x 4..6, y 2..9.
			if(hallwayArea.x == hallwayArea.dx){
				hallwayArea.x -= 1;
				hallwayArea.dx += 1;
			}else if(hallwayArea.y == hallwayArea.dy){
				hallwayArea.y -= 1;
				hallwayArea.dy += 1;
			}
			// The +1 and -1 make this an inclusive overlap test between the two boxes.
			if(
				this.x < hallwayArea.dx+1 && 
				hallwayArea.x-1 < this.dx && 
				this.y < hallwayArea.dy+1 &&
				hallwayArea.y-1 < this.dy
			){
				return true;
			}				
			return false;
		}
		
		
		public CRECT setRect(CPOINT point, int _w, int _h){
			return this.setRect(point.x, point.y, _w, _h);
		}	

		/// <summary>
		/// For x 3 and w 5, dx is 7, the last column, and cx is 5, the centre; integer division
		/// puts cx right of centre on even widths.
		/// </summary>
		public CRECT setRect(int _x, int _y, int _w, int _h){
			this.x = _x;
			this.y = _y;
			this.w = _w;
			this.h = _h;
			this.dx = this.x + this.w - 1;
			this.dy = this.y + this.h - 1;
			this.cx = this.x + this.w / 2;
			this.cy = this.y + this.h / 2;
			
			return this;
		}

		public CPOINT getNorthSide(){
			return new CPOINT(this.cx, this.y);
		}
		
		public CPOINT getSouthSide(){
			return new CPOINT(this.cx, this.dy); 
		}
		
		public CPOINT getEastSide(){
			return new CPOINT(this.dx, this.cy); 
		}
		
		public CPOINT getWestSide(){
			return new CPOINT(this.x, this.cy); 
		}
		public CRECT moveDifference(CPOINT point){
			return this.moveDifference(point.x, point.y);
		}
		
		public CRECT moveDifference(int _x, int _y){
			this.x += _x;
			this.y += _y;
			this.dx += _x;
			this.dy += _y;
			this.cx += _x;
			this.cy += _y;			
			return this;
		}
		
		public CRECT moveHorizontal(int _x){
			this.x += _x;
			this.dx += _x;
			this.cx += _x;
			return this;
		}
		
		public CRECT moveVertical(int _y){
			this.y += _y;
			this.dy += _y;
			this.cy += _y;
			return this;
		}
		
		/// <summary>
		/// Any value other than UP, DOWN or RIGHT moves one cell left.
		/// </summary>
		public CRECT moveDirection(int _direction){
			if(_direction == CMapGenerator.CONST_DIRECTION.UP){
				this.moveVertical(-1);
			}else if (_direction == CMapGenerator.CONST_DIRECTION.DOWN){
				this.moveVertical(1);
			}else if (_direction == CMapGenerator.CONST_DIRECTION.RIGHT){
				this.moveHorizontal(1);
			}else{
				this.moveHorizontal(-1);
			}
			return this;
		}
		
		/// <summary>
		/// Grows a bounding box: x and y keep the smallest value seen, with 0 counting as unset,
		/// while w and h keep the largest x + w and y + h; dx, dy, cx and cy stay as they were.
		/// </summary>
		public void CheckSize(int x, int y, int w, int h){
			if(this.x == 0 || x < this.x)this.x = x;
			if(this.y == 0 || y < this.y)this.y = y;
			if(this.w < x + w)this.w = x + w;
			if(this.h < y + h)this.h = y + h;
		}

		public override string ToString(){
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.Append("x,y:")
				 .Append(this.x).Append(",")
				 .Append(this.y)
				 .Append(" w,h:")
				 .Append(this.w).Append(",")
				 .Append(this.h)
				 .Append(" dx,dy:")
				 .Append(this.dx).Append(",")
				 .Append(this.dy)
				 .Append(" center:")
				 .Append(this.cx).Append(",")
				 .Append(this.cy);
				 
			return sb.ToString();
		}
	}
}
