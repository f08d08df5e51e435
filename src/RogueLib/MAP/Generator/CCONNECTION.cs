/*
 * Records one room connection: a room number, a grid position, and three four-slot arrays that
 * each hold one value per direction index, with -1 marking an empty slot. The constructor sets
 * every slot to -1. The query methods test the room, the position and whether a direction is
 * taken, and resetDirection clears one direction across all three arrays.
 */
using UnityEngine;

namespace RogueLib.MAP.Generator
{
	class CCONNECTION
	{
		public int roomNo;
		public CPOINT position;
		/// <summary>
		/// Indexed by direction 0 to 3, like the other two arrays; any other index throws
		/// IndexOutOfRangeException in the methods below.
		/// </summary>
		public int[] direction;
		public int[] exdirection;
		public int[] hallwayDirection;
		
		public CCONNECTION(){
			this.position = new CPOINT();
			
			this.direction = new int[4];
			this.direction[0] = -1;
			this.direction[1] = -1;
			this.direction[2] = -1;
			this.direction[3] = -1;
			
			this.exdirection = new int[4];
			this.exdirection[0] = -1;
			this.exdirection[1] = -1;
			this.exdirection[2] = -1;
			this.exdirection[3] = -1;
			
			this.hallwayDirection = new int[4];
			this.hallwayDirection[0] = -1;
			this.hallwayDirection[1] = -1;
			this.hallwayDirection[2] = -1;
			this.hallwayDirection[3] = -1;
		}
		
		public bool isRoom(int _roomNo){
			return this.roomNo == _roomNo;
		}
		
		/// <summary>
		/// Uses CPOINT's overloaded ==, so two different objects with equal coordinates match;
		/// _position must not be null because the operator reads its fields.
		/// </summary>
		public bool isPosition(CPOINT _position){
			return this.position == _position;
		}
		
		/// <summary>
		/// Ignores hallwayDirection, so a slot set only there still reports false.
		/// </summary>
		public bool isAnyDirection(int _direction){
			return this.direction[_direction] != -1 || this.exdirection[_direction] != -1;
		}
		
		public void resetDirection(int _direction)
		{
			this.direction[_direction] = -1;
			this.exdirection[_direction] = -1;
			this.hallwayDirection[_direction] = -1;
		}

		/// <summary>
		/// Prints each empty (-1) slot as x, so a connection with only slot 2 set to 1 shows
		/// dir:xx1x.
		/// </summary>
		public override string ToString(){
			
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.Append("roomNo:")
				.Append(this.roomNo)
				.Append(" pos:")
				.Append(this.position.x)
				.Append(",")
				.Append(this.position.y)
				.AppendLine()
				.Append(" dir:")
				.Append(this.direction[0] != -1 ? this.direction[0].ToString() : "x")
				.Append(this.direction[1] != -1 ? this.direction[1].ToString() : "x")
				.Append(this.direction[2] != -1 ? this.direction[2].ToString() : "x")
				.Append(this.direction[3] != -1 ? this.direction[3].ToString() : "x")
				.AppendLine()
				.Append("Hdir:")
				.Append(this.hallwayDirection[0] != -1 ? this.hallwayDirection[0].ToString() : "x")
				.Append(this.hallwayDirection[1] != -1 ? this.hallwayDirection[1].ToString() : "x")
				.Append(this.hallwayDirection[2] != -1 ? this.hallwayDirection[2].ToString() : "x")
				.Append(this.hallwayDirection[3] != -1 ? this.hallwayDirection[3].ToString() : "x")
				.AppendLine()
				.Append("Edir:")
				.Append(this.exdirection[0] != -1 ? this.exdirection[0].ToString() : "x")
				.Append(this.exdirection[1] != -1 ? this.exdirection[1].ToString() : "x")
				.Append(this.exdirection[2] != -1 ? this.exdirection[2].ToString() : "x")
				.Append(this.exdirection[3] != -1 ? this.exdirection[3].ToString() : "x")
				.AppendLine();
			return sb.ToString();
		}
		
	}
}
