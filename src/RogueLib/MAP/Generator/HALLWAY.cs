/*
 * Builds a corridor between two rooms as a polyline of up to eight CPOINTs, with pointCount
 * telling how many slots are in use. createLine makes a straight or Z-shaped path of 4 or 6 points
 * that leaves the start along a direction and turns halfway, and createLtype makes a 5-point path
 * with a single bend. createSlider then reshapes a createLine result into 8 points with a middle
 * segment that moveSlider shifts sideways, and moveDifference translates the whole path. The
 * builders fill the fields in place and return this for chaining.
 */
using UnityEngine;

namespace RogueLib.MAP.Generator
{
	class HALLWAY
	{
		/// <summary>
		/// Eight slots cover the longest path, the one createSlider makes; entries at or past
		/// pointCount may be null or left over from an earlier build.
		/// </summary>
		public CPOINT[] point;
		/// <summary>
		/// Index 0 is the starting room and index 1 the destination.
		/// </summary>
		public int[]	roomId;
		public int		pointCount;
		/// <summary>
		/// The direction in which the path leaves the start; the createLine overloads set it, and
		/// createSlider and moveSlider read it.
		/// </summary>
		public int		sliceDirection;
		
		public HALLWAY(){
			point = new CPOINT[8];
			roomId = new int[2];
		}
		
		/// <summary>
		/// For UP with from (10,20) and to (14,8), left is (10, 20 - 12/2) = (10,14) and right is
		/// (14,14), giving (10,20),(10,19),(10,14),(14,14),(14,9),(14,8). fromPoint and toPoint are
		/// stored as the caller's own objects, not copies.
		/// </summary>
		public HALLWAY createLine(int fromRoomId, CPOINT fromPoint, int toRoomId, CPOINT toPoint, int direction){

			this.roomId[0] = fromRoomId;
			this.roomId[1] = toRoomId;
			this.sliceDirection = direction;
			
			CPOINT left = new CPOINT();
			CPOINT right = new CPOINT();
			if(direction == CMapGenerator.CONST_DIRECTION.UP){
				left.setPoint(
					fromPoint.x,
					fromPoint.y - (fromPoint.y - toPoint.y)/2
				);
				right.setPoint(
					toPoint.x,
					left.y
				);
				// Equal turn points mean the two ends share the cross coordinate, so the two
				// middle points are dropped and the path runs straight with 4 points.
				if(left == right){
					this.point[0] = fromPoint;
					this.point[1] = new CPOINT(fromPoint).moveVertical(-1);
					this.point[2] = new CPOINT(toPoint).moveVertical( 1);
					this.point[3] = toPoint;
					this.pointCount = 4;
				}else{
					this.point[0] = fromPoint;
					this.point[1] = new CPOINT(fromPoint).moveVertical(-1);
					this.point[2] = left;
					this.point[3] = right;
					this.point[4] = new CPOINT(toPoint).moveVertical( 1);
					this.point[5] = toPoint;
					this.pointCount = 6;
				}
			}else if (direction == CMapGenerator.CONST_DIRECTION.DOWN){
				// Integer division truncates, so with an odd gap the turn sits nearer fromPoint:
				// going from y 7 to y 20 turns at y 13.
				left.setPoint(
					fromPoint.x,
					fromPoint.y + (toPoint.y - fromPoint.y)/2
				);
				right.setPoint(
					toPoint.x,
					left.y
				);
				if(left == right){
					this.point[0] = fromPoint;
					this.point[1] = new CPOINT(fromPoint).moveVertical(1);
					this.point[2] = new CPOINT(toPoint).moveVertical( -1);
					this.point[3] = toPoint;
					this.pointCount = 4;
				}else{
					this.point[0] = fromPoint;
					this.point[1] = new CPOINT(fromPoint).moveVertical(1);
					this.point[2] = left;
					this.point[3] = right;
					this.point[4] = new CPOINT(toPoint).moveVertical( -1);
					this.point[5] = toPoint;
					this.pointCount = 6;
				}
			}else if (direction == CMapGenerator.CONST_DIRECTION.RIGHT){
				// Horizontal paths split on x instead: the turn column lies halfway between the
				// two x values, and the bend runs vertically from fromPoint.y to toPoint.y.
				left.setPoint(
					fromPoint.x + (toPoint.x - fromPoint.x)/2,
					fromPoint.y
				);
				right.setPoint(
					left.x,
					toPoint.y
				);
				if(left == right){
					this.point[0] = fromPoint;
					this.point[1] = new CPOINT(fromPoint).moveHorizontal(1);
					this.point[2] = new CPOINT(toPoint).moveHorizontal( -1);
					this.point[3] = toPoint;
					this.pointCount = 4;
				}else{
					this.point[0] = fromPoint;
					this.point[1] = new CPOINT(fromPoint).moveHorizontal(1);
					this.point[2] = left;
					this.point[3] = right;
					this.point[4] = new CPOINT(toPoint).moveHorizontal( -1);
					this.point[5] = toPoint;
					this.pointCount = 6;
				}
				
				
			}else{
				left.setPoint(
					fromPoint.x - (fromPoint.x - toPoint.x)/2,
					fromPoint.y
				);
				right.setPoint(
					left.x,
					toPoint.y
				);
				if(left == right){
					this.point[0] = fromPoint;
					this.point[1] = new CPOINT(fromPoint).moveHorizontal(-1);
					this.point[2] = new CPOINT(toPoint).moveHorizontal( 1);
					this.point[3] = toPoint;
					this.pointCount = 4;
				}else{
					this.point[0] = fromPoint;
					this.point[1] = new CPOINT(fromPoint).moveHorizontal(-1);
					this.point[2] = left;
					this.point[3] = right;
					this.point[4] = new CPOINT(toPoint).moveHorizontal( 1);
					this.point[5] = toPoint;
					this.pointCount = 6;
				}
			}
			return this;
		}
		
		
		/// <summary>
		/// Builds the same shapes as the first overload, but the caller supplies the points beside
		/// each end (fromPoint2 and toPoint2), and the turn is computed from those instead of from
		/// one-cell steps.
		/// </summary>
		public HALLWAY createLine(
			int fromRoomId,
			CPOINT fromPoint, 
			int toRoomId,
			CPOINT toPoint, 
			int direction,
			CPOINT fromPoint2, 
			CPOINT toPoint2
		){

			this.roomId[0] = fromRoomId;
			this.roomId[1] = toRoomId;
			this.sliceDirection = direction;
			
			CPOINT left = new CPOINT();
			CPOINT right = new CPOINT();
			if(direction == CMapGenerator.CONST_DIRECTION.UP){
				left.setPoint(
					fromPoint2.x,
					fromPoint2.y - (fromPoint2.y - toPoint2.y)/2
				);
				right.setPoint(
					toPoint2.x,
					left.y
				);
				// fromPoint2 and toPoint2 line up on the cross axis, so no turn is added and only
				// the four given points are kept.
				if(left == right){
					this.point[0] = fromPoint;
					this.point[1] = fromPoint2;
					this.point[2] = toPoint2;
					this.point[3] = toPoint;
					this.pointCount = 4;
				}else{
					this.point[0] = fromPoint;
					this.point[1] = fromPoint2;
					this.point[2] = left;
					this.point[3] = right;
					this.point[4] = toPoint2;
					this.point[5] = toPoint;
					this.pointCount = 6;
				}
			}else if (direction == CMapGenerator.CONST_DIRECTION.DOWN){
				left.setPoint(
					fromPoint2.x,
					fromPoint2.y + (toPoint2.y - fromPoint2.y)/2
				);
				right.setPoint(
					toPoint2.x,
					left.y
				);
				if(left == right){
					this.point[0] = fromPoint;
					this.point[1] = fromPoint2;
					this.point[2] = toPoint2;
					this.point[3] = toPoint;
					this.pointCount = 4;
				}else{
					this.point[0] = fromPoint;
					this.point[1] = fromPoint2;
					this.point[2] = left;
					this.point[3] = right;
					this.point[4] = toPoint2;
					this.point[5] = toPoint;
					this.pointCount = 6;
				}
			}else if (direction == CMapGenerator.CONST_DIRECTION.RIGHT){
				left.setPoint(
					fromPoint2.x + (toPoint2.x - fromPoint2.x)/2,
					fromPoint2.y
				);
				right.setPoint(
					left.x,
					toPoint2.y
				);
				if(left == right){
					this.point[0] = fromPoint;
					this.point[1] = fromPoint2;
					this.point[2] = toPoint2;
					this.point[3] = toPoint;
					this.pointCount = 4;
				}else{
					this.point[0] = fromPoint;
					this.point[1] = fromPoint2;
					this.point[2] = left;
					this.point[3] = right;
					this.point[4] = toPoint2;
					this.point[5] = toPoint;
					this.pointCount = 6;
				}
				
				
			}else{
				left.setPoint(
					fromPoint2.x - (fromPoint2.x - toPoint2.x)/2,
					fromPoint2.y
				);
				right.setPoint(
					left.x,
					toPoint2.y
				);
				if(left == right){
					this.point[0] = fromPoint;
					this.point[1] = fromPoint2;
					this.point[2] = toPoint2;
					this.point[3] = toPoint;
					this.pointCount = 4;
				}else{
					this.point[0] = fromPoint;
					this.point[1] = fromPoint2;
					this.point[2] = left;
					this.point[3] = right;
					this.point[4] = toPoint2;
					this.point[5] = toPoint;
					this.pointCount = 6;
				}
			}
			return this;
		}

		
		/// <summary>
		/// Joins a vertical and a horizontal exit with one bend: the corner takes fromPoint's x and
		/// toPoint's y when the start direction is UP or DOWN, and toPoint's x and fromPoint's y
		/// otherwise. sliceDirection is not set, and a direction pair not listed here, such as UP
		/// with DOWN, leaves point and pointCount unchanged.
		/// </summary>
		public HALLWAY createLtype(
				int        fromRoomId,
				CPOINT     fromPoint,
				int        toRoomId,
				CPOINT     toPoint,
				int fromDirection,
				int toDirection
		)
		{

			this.roomId[0] = fromRoomId;
			this.roomId[1] = toRoomId;
			if(fromDirection == CMapGenerator.CONST_DIRECTION.UP){
				if(toDirection == CMapGenerator.CONST_DIRECTION.RIGHT){
					this.point[0] = fromPoint;
					this.point[1] = new CPOINT(fromPoint).moveVertical(-1);
					this.point[3] = new CPOINT(toPoint).moveHorizontal(1);
					this.point[4] = toPoint;
					// point[2] is filled last because it reads point[4]. For from (10,20) and to
					// (4,12) this gives (10,20),(10,19),(10,12),(5,12),(4,12).
					this.point[2] = new CPOINT(this.point[0].x, this.point[4].y);
					this.pointCount = 5;
				} else if (toDirection == CMapGenerator.CONST_DIRECTION.LEFT){
					this.point[0] = fromPoint;
					this.point[1] = new CPOINT(fromPoint).moveVertical(-1);
					this.point[3] = new CPOINT(toPoint).moveHorizontal(-1);
					this.point[4] = toPoint;
					this.point[2] = new CPOINT(this.point[0].x, this.point[4].y);
					this.pointCount = 5;
				}			
			}else if (fromDirection == CMapGenerator.CONST_DIRECTION.DOWN){
				if(toDirection == CMapGenerator.CONST_DIRECTION.RIGHT){
					this.point[0] = fromPoint;
					this.point[1] = new CPOINT(fromPoint).moveVertical(1);
					this.point[3] = new CPOINT(toPoint).moveHorizontal(1);
					this.point[4] = toPoint;
					this.point[2] = new CPOINT(this.point[0].x, this.point[4].y);
					this.pointCount = 5;
				} else if (toDirection == CMapGenerator.CONST_DIRECTION.LEFT){
					this.point[0] = fromPoint;
					this.point[1] = new CPOINT(fromPoint).moveVertical(1);
					this.point[3] = new CPOINT(toPoint).moveHorizontal(-1);
					this.point[4] = toPoint;
					this.point[2] = new CPOINT(this.point[0].x, this.point[4].y);
					this.pointCount = 5;
				}			
			}else if(fromDirection == CMapGenerator.CONST_DIRECTION.RIGHT){
				if(toDirection == CMapGenerator.CONST_DIRECTION.UP){
					this.point[0] = fromPoint;
					this.point[1] = new CPOINT(fromPoint).moveHorizontal(-1);
					this.point[3] = new CPOINT(toPoint).moveVertical(1);
					this.point[4] = toPoint;
					this.point[2] = new CPOINT(this.point[4].x, this.point[0].y);
					this.pointCount = 5;
				} else if(toDirection == CMapGenerator.CONST_DIRECTION.DOWN){
					this.point[0] = fromPoint;
					this.point[1] = new CPOINT(fromPoint).moveHorizontal(-1);
					this.point[3] = new CPOINT(toPoint).moveVertical(-1);
					this.point[4] = toPoint;
					this.point[2] = new CPOINT(this.point[4].x, this.point[0].y);
					this.pointCount = 5;
				}
				
			}else if(fromDirection == CMapGenerator.CONST_DIRECTION.LEFT){
				if(toDirection == CMapGenerator.CONST_DIRECTION.UP){
					this.point[0] = fromPoint;
					this.point[1] = new CPOINT(fromPoint).moveHorizontal(1);
					this.point[3] = new CPOINT(toPoint).moveVertical(1);
					this.point[4] = toPoint;
					this.point[2] = new CPOINT(this.point[4].x, this.point[0].y);
					this.pointCount = 5;
				} else if(toDirection == CMapGenerator.CONST_DIRECTION.DOWN){
					this.point[0] = fromPoint;
					this.point[1] = new CPOINT(fromPoint).moveHorizontal(1);
					this.point[3] = new CPOINT(toPoint).moveVertical(-1);
					this.point[4] = toPoint;
					this.point[2] = new CPOINT(this.point[4].x, this.point[0].y);
					this.pointCount = 5;
				}
			}
			return this;
		}
		
		/// <summary>
		/// Reshapes only the 4- or 6-point paths from createLine; any other pointCount, including
		/// the 5 from createLtype or the 8 left by an earlier call, returns unchanged.
		/// </summary>
		public HALLWAY createSlider(){
			
			// The last two points move to slots 6 and 7 first, so that the slots between them can
			// be rebuilt.
			if(this.pointCount == 4){
				this.point[6] = this.point[2];
				this.point[7] = this.point[3];
			}else if(this.pointCount == 6){
				this.point[6] = this.point[4];
				this.point[7] = this.point[5];
			}else{
				return this;
			}
			this.pointCount = 8;
			
			// From the 6-point UP example the result is
			// (10,20),(10,19),(10,18),(10,18),(10,10),(14,10),(14,9),(14,8); points 3 and 4 start
			// on the start's column and form the segment that moveSlider shifts.
			if(this.sliceDirection == CMapGenerator.CONST_DIRECTION.UP){
				this.point[3] = new CPOINT(this.point[2]);
				this.point[2] = new CPOINT(this.point[1]).moveVertical(-1);
				this.point[3].y = this.point[2].y;
				this.point[5] = new CPOINT(this.point[6]).moveVertical(1);
				this.point[4] = new CPOINT(this.point[3].x, this.point[5].y);
			}else if(this.sliceDirection == CMapGenerator.CONST_DIRECTION.DOWN){
				this.point[3] = new CPOINT(this.point[2]);
				this.point[2] = new CPOINT(this.point[1]).moveVertical(1);
				this.point[3].y = this.point[2].y;
				this.point[5] = new CPOINT(this.point[6]).moveVertical(-1);
				this.point[4] = new CPOINT(this.point[3].x, this.point[5].y);
			}else if(this.sliceDirection == CMapGenerator.CONST_DIRECTION.RIGHT){
				this.point[3] = new CPOINT(this.point[2]);
				this.point[2] = new CPOINT(this.point[1]).moveHorizontal(1);
				this.point[3].x = this.point[2].x;
				this.point[5] = new CPOINT(this.point[6]).moveHorizontal(-1);
				this.point[4] = new CPOINT(this.point[5].x, this.point[3].y);
			}else{
				this.point[3] = new CPOINT(this.point[2]);
				this.point[2] = new CPOINT(this.point[1]).moveHorizontal(-1);
				this.point[3].x = this.point[2].x;
				this.point[5] = new CPOINT(this.point[6]).moveHorizontal(1);
				this.point[4] = new CPOINT(this.point[5].x, this.point[3].y);
			}
			return this;
		}
		
		/// <summary>
		/// Shifts points 3 and 4, which are the slider's ends only after createSlider, across
		/// sliceDirection: along x for UP or DOWN, along y otherwise. In the UP example,
		/// moveSlider(2) moves them to (12,18) and (12,10).
		/// </summary>
		public HALLWAY moveSlider(int _v){
						
			if(this.sliceDirection == CMapGenerator.CONST_DIRECTION.UP || 
				this.sliceDirection == CMapGenerator.CONST_DIRECTION.DOWN
			)
			{
				Debug.Log("move x");
				this.point[3].x += _v;
				this.point[4].x += _v;
			}else{
				Debug.Log("move y");
				this.point[3].y += _v;
				this.point[4].y += _v;
			}
			return this;
		}
		
		public HALLWAY moveDifference(CPOINT point){
			return this.moveDifference(point.x, point.y);
		}
		
		/// <summary>
		/// Mutates the stored CPOINT objects, so any point shared with a caller moves for that
		/// caller too; slots at or past pointCount are skipped.
		/// </summary>
		public HALLWAY moveDifference(int _x, int _y){
			for(int i=0; i<this.pointCount; i++){
				this.point[i].moveDifference(_x, _y);
			}
			return this;
		}

		/// <summary>
		/// Writes one line per used point, prefixed with its index.
		/// </summary>
		public override string ToString(){
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			for(int i=0; i<this.pointCount; i++){
				sb.AppendFormat("{0} {1}",i, this.point[i].ToString()).AppendLine();
				
			}
			return sb.ToString();
		}
	}
}
