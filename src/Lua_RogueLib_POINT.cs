/*
 * Makes RogueLib.POINT usable from Lua, so scripts can build points, call their methods, combine
 * them with arithmetic and comparison, and read or write x and y. Instance callbacks fetch the
 * target object from stack slot 1 with checkSelf and read further arguments from slot 2 on. The
 * operator callbacks read both operands from slots 1 and 2. Overloads are picked at runtime by
 * argument count or by argument types. reg ties the callbacks to the type table and the
 * constructor to its metatable.
 */
using System;
using LuaInterface;
using SLua;
public class Lua_RogueLib_POINT : LuaObject {
	/// <summary>
	/// Calling the type from Lua places the type table in slot 1, so argc counts it. An argc of 1
	/// means no arguments, 2 means one POINT to copy, and 3 means two ints. For example,
	/// RogueLib.POINT(3, 4) gives argc 3 with a1 = 3 and a2 = 4.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int constructor(IntPtr l) {
		try {
			int argc = LuaDLL.lua_gettop(l);
			RogueLib.POINT o;
			if(argc==1){
				o=new RogueLib.POINT();
				pushValue(l,o);
				return 1;
			}
			else if(argc==2){
				RogueLib.POINT a1;
				checkType(l,2,out a1);
				o=new RogueLib.POINT(a1);
				pushValue(l,o);
				return 1;
			}
			else if(argc==3){
				int a1;
				checkType(l,2,out a1);
				int a2;
				checkType(l,3,out a2);
				o=new RogueLib.POINT(a1,a2);
				pushValue(l,o);
				return 1;
			}
			// Any other argument count ends in a Lua error rather than producing a default point.
			LuaDLL.luaL_error(l,"New object failed.");
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Set(IntPtr l) {
		try {
			int argc = LuaDLL.lua_gettop(l);
			// Slot 1 holds the point itself, so argc 2 selects Set(POINT) and argc 3 selects
			// Set(int, int). For p:Set(5, 7), argc is 3.
			if(argc==2){
				RogueLib.POINT self=(RogueLib.POINT)checkSelf(l);
				RogueLib.POINT a1;
				checkType(l,2,out a1);
				self.Set(a1);
				return 0;
			}
			else if(argc==3){
				RogueLib.POINT self=(RogueLib.POINT)checkSelf(l);
				int a1;
				checkType(l,2,out a1);
				int a2;
				checkType(l,3,out a2);
				self.Set(a1,a2);
				return 0;
			}
			LuaDLL.luaL_error(l,"No matched override function to call");
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Clear(IntPtr l) {
		try {
			RogueLib.POINT self=(RogueLib.POINT)checkSelf(l);
			self.Clear();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int AddDirectionVec8(IntPtr l) {
		try {
			RogueLib.POINT self=(RogueLib.POINT)checkSelf(l);
			int a1;
			checkType(l,2,out a1);
			// The direction is read from slot 2 as a plain int rather than through checkEnum.
			self.AddDirectionVec8(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ToDir(IntPtr l) {
		try {
			RogueLib.POINT self=(RogueLib.POINT)checkSelf(l);
			var ret=self.ToDir();
			// The enum result is pushed as its integer value, so Lua receives a number.
			pushEnum(l,(int)ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Length(IntPtr l) {
		try {
			RogueLib.POINT self=(RogueLib.POINT)checkSelf(l);
			var ret=self.Length();
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int InMapPoint(IntPtr l) {
		try {
			RogueLib.POINT self=(RogueLib.POINT)checkSelf(l);
			var ret=self.InMapPoint();
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int InMapArray(IntPtr l) {
		try {
			RogueLib.POINT self=(RogueLib.POINT)checkSelf(l);
			var ret=self.InMapArray();
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int op_Addition(IntPtr l) {
		try {
			int argc = LuaDLL.lua_gettop(l);
			// Operators have no self slot, so the operands sit at slots 1 and 2. The POINT +
			// DIRECTION form is tested first, and matchType checks the actual value types, so p +
			// dir adds a direction while p + q adds two points. Anything else falls through to the
			// error below.
			if(matchType(l,argc,1,typeof(RogueLib.POINT),typeof(RogueLib.DIRECTION))){
				RogueLib.POINT a1;
				checkType(l,1,out a1);
				RogueLib.DIRECTION a2;
				checkEnum(l,2,out a2);
				var ret=a1 + a2;
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,1,typeof(RogueLib.POINT),typeof(RogueLib.POINT))){
				RogueLib.POINT a1;
				checkType(l,1,out a1);
				RogueLib.POINT a2;
				checkType(l,2,out a2);
				var ret=a1 + a2;
				pushValue(l,ret);
				return 1;
			}
			LuaDLL.luaL_error(l,"No matched override function to call");
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int op_Subtraction(IntPtr l) {
		try {
			// Subtraction has only one form, so both operands are converted to POINT directly, and
			// a non-POINT operand fails inside checkType.
			RogueLib.POINT a1;
			checkType(l,1,out a1);
			RogueLib.POINT a2;
			checkType(l,2,out a2);
			var ret=a1 - a2;
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int op_Equality(IntPtr l) {
		try {
			RogueLib.POINT a1;
			checkType(l,1,out a1);
			RogueLib.POINT a2;
			checkType(l,2,out a2);
			// The comparison uses the == operator that POINT defines, so the result follows that
			// operator rather than Lua reference identity.
			var ret=a1 == a2;
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int op_Inequality(IntPtr l) {
		try {
			RogueLib.POINT a1;
			checkType(l,1,out a1);
			RogueLib.POINT a2;
			checkType(l,2,out a2);
			var ret=a1 != a2;
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_x(IntPtr l) {
		try {
			RogueLib.POINT self=(RogueLib.POINT)checkSelf(l);
			pushValue(l,self.x);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_x(IntPtr l) {
		try {
			RogueLib.POINT self=(RogueLib.POINT)checkSelf(l);
			int v;
			checkType(l,2,out v);
			self.x=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_y(IntPtr l) {
		try {
			RogueLib.POINT self=(RogueLib.POINT)checkSelf(l);
			pushValue(l,self.y);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_y(IntPtr l) {
		try {
			RogueLib.POINT self=(RogueLib.POINT)checkSelf(l);
			int v;
			checkType(l,2,out v);
			self.y=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_IsZero(IntPtr l) {
		try {
			RogueLib.POINT self=(RogueLib.POINT)checkSelf(l);
			pushValue(l,self.IsZero);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Scripts can use RogueLib.POINT in a Lua state only after this runs. createTypeMetatable
	/// comes last so that the members added above are in the table it finishes.
	/// </summary>
	static public void reg(IntPtr l) {
		getTypeTable(l,"RogueLib.POINT");
		addMember(l,Set);
		addMember(l,Clear);
		addMember(l,AddDirectionVec8);
		addMember(l,ToDir);
		addMember(l,Length);
		addMember(l,InMapPoint);
		addMember(l,InMapArray);
		addMember(l,op_Addition);
		addMember(l,op_Subtraction);
		addMember(l,op_Equality);
		addMember(l,op_Inequality);
		// The true flag marks x, y and IsZero as instance members read through a POINT value.
		// IsZero gets a null setter, so Lua may read it but not assign it.
		addMember(l,"x",get_x,set_x,true);
		addMember(l,"y",get_y,set_y,true);
		addMember(l,"IsZero",get_IsZero,null,true);
		createTypeMetatable(l,constructor, typeof(RogueLib.POINT));
	}
}
