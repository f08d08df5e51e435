/*
 * Exposes RECT to Lua: three constructors, Enlarge, the overloaded InRect test, ToString, and
 * eight int fields (x, y, dx, dy, minX, minY, maxX, maxY), each with a getter and a setter. Method
 * wrappers read the rectangle from slot 1 and their arguments from slot 2 on. Field accessors
 * either push one int or read one int from slot 2 and assign it. reg registers everything as
 * instance members and builds a metatable without a parent type.
 */
using System;
using LuaInterface;
using SLua;
/// <summary>
/// Binds RogueLib.RECT to Lua: its corners, Enlarge and the InRect tests.
/// </summary>
public class Lua_RogueLib_RECT : LuaObject {
	/// <summary>
	/// Chooses by argument count, with slot 1 excluded: no arguments, one POINT, or four ints. argc
	/// 3 or 4 (two or three arguments) has no matching constructor and hits the failure error.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int constructor(IntPtr l) {
		try {
			int argc = LuaDLL.lua_gettop(l);
			RogueLib.RECT o;
			if(argc==1){
				o=new RogueLib.RECT();
				pushValue(l,o);
				return 1;
			}
			else if(argc==2){
				RogueLib.POINT a1;
				checkType(l,2,out a1);
				o=new RogueLib.RECT(a1);
				pushValue(l,o);
				return 1;
			}
			else if(argc==5){
				int a1;
				checkType(l,2,out a1);
				int a2;
				checkType(l,3,out a2);
				int a3;
				checkType(l,4,out a3);
				int a4;
				checkType(l,5,out a4);
				o=new RogueLib.RECT(a1,a2,a3,a4);
				pushValue(l,o);
				return 1;
			}
			LuaDLL.luaL_error(l,"New object failed.");
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Enlarge(IntPtr l) {
		try {
			RogueLib.RECT self=(RogueLib.RECT)checkSelf(l);
			int a1;
			checkType(l,2,out a1);
			int a2;
			checkType(l,3,out a2);
			// Enlarge is void, so no result is pushed; its two ints come from slots 2 and 3 in
			// that order.
			self.Enlarge(a1,a2);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int InRect(IntPtr l) {
		try {
			int argc = LuaDLL.lua_gettop(l);
			// Overloads are tried top to bottom, and the first whose argument count and types
			// match from slot 2 wins. The order is one POINT, two ints, one RECT, two POINTs, then
			// four ints. For example, r:InRect(3, 4) fails the single-POINT test on count and
			// matches the two-int branch.
			if(matchType(l,argc,2,typeof(RogueLib.POINT))){
				RogueLib.RECT self=(RogueLib.RECT)checkSelf(l);
				RogueLib.POINT a1;
				checkType(l,2,out a1);
				var ret=self.InRect(a1);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,2,typeof(int),typeof(int))){
				RogueLib.RECT self=(RogueLib.RECT)checkSelf(l);
				int a1;
				checkType(l,2,out a1);
				int a2;
				checkType(l,3,out a2);
				var ret=self.InRect(a1,a2);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,2,typeof(RogueLib.RECT))){
				RogueLib.RECT self=(RogueLib.RECT)checkSelf(l);
				RogueLib.RECT a1;
				checkType(l,2,out a1);
				var ret=self.InRect(a1);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,2,typeof(RogueLib.POINT),typeof(RogueLib.POINT))){
				RogueLib.RECT self=(RogueLib.RECT)checkSelf(l);
				RogueLib.POINT a1;
				checkType(l,2,out a1);
				RogueLib.POINT a2;
				checkType(l,3,out a2);
				var ret=self.InRect(a1,a2);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,2,typeof(int),typeof(int),typeof(int),typeof(int))){
				RogueLib.RECT self=(RogueLib.RECT)checkSelf(l);
				int a1;
				checkType(l,2,out a1);
				int a2;
				checkType(l,3,out a2);
				int a3;
				checkType(l,4,out a3);
				int a4;
				checkType(l,5,out a4);
				var ret=self.InRect(a1,a2,a3,a4);
				pushValue(l,ret);
				return 1;
			}
			// Reached when no branch matches, such as three arguments or a string argument. This
			// raises a Lua error rather than returning false.
			LuaDLL.luaL_error(l,"No matched override function to call");
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Registered as an ordinary method named ToString; it pushes the string from RECT.ToString as
	/// one result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ToString(IntPtr l) {
		try {
			RogueLib.RECT self=(RogueLib.RECT)checkSelf(l);
			var ret=self.ToString();
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Every field accessor from here on follows one pattern: the getter pushes the int and returns
	/// one result, and the setter reads an int from slot 2, assigns it and returns none.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_x(IntPtr l) {
		try {
			RogueLib.RECT self=(RogueLib.RECT)checkSelf(l);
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
			RogueLib.RECT self=(RogueLib.RECT)checkSelf(l);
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
			RogueLib.RECT self=(RogueLib.RECT)checkSelf(l);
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
			RogueLib.RECT self=(RogueLib.RECT)checkSelf(l);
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
	static public int get_dx(IntPtr l) {
		try {
			RogueLib.RECT self=(RogueLib.RECT)checkSelf(l);
			pushValue(l,self.dx);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_dx(IntPtr l) {
		try {
			RogueLib.RECT self=(RogueLib.RECT)checkSelf(l);
			int v;
			checkType(l,2,out v);
			// Only dx is assigned here; whether the min and max fields follow it depends on RECT
			// itself, not on this binding.
			self.dx=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_dy(IntPtr l) {
		try {
			RogueLib.RECT self=(RogueLib.RECT)checkSelf(l);
			pushValue(l,self.dy);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_dy(IntPtr l) {
		try {
			RogueLib.RECT self=(RogueLib.RECT)checkSelf(l);
			int v;
			checkType(l,2,out v);
			self.dy=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_minX(IntPtr l) {
		try {
			RogueLib.RECT self=(RogueLib.RECT)checkSelf(l);
			pushValue(l,self.minX);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_minX(IntPtr l) {
		try {
			RogueLib.RECT self=(RogueLib.RECT)checkSelf(l);
			int v;
			checkType(l,2,out v);
			self.minX=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_minY(IntPtr l) {
		try {
			RogueLib.RECT self=(RogueLib.RECT)checkSelf(l);
			pushValue(l,self.minY);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_minY(IntPtr l) {
		try {
			RogueLib.RECT self=(RogueLib.RECT)checkSelf(l);
			int v;
			checkType(l,2,out v);
			self.minY=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_maxX(IntPtr l) {
		try {
			RogueLib.RECT self=(RogueLib.RECT)checkSelf(l);
			pushValue(l,self.maxX);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_maxX(IntPtr l) {
		try {
			RogueLib.RECT self=(RogueLib.RECT)checkSelf(l);
			int v;
			checkType(l,2,out v);
			self.maxX=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_maxY(IntPtr l) {
		try {
			RogueLib.RECT self=(RogueLib.RECT)checkSelf(l);
			pushValue(l,self.maxY);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_maxY(IntPtr l) {
		try {
			RogueLib.RECT self=(RogueLib.RECT)checkSelf(l);
			int v;
			checkType(l,2,out v);
			self.maxY=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"RogueLib.RECT");
		addMember(l,Enlarge);
		// InRect is registered once under one name, and the branch inside the wrapper selects
		// among its five C# overloads at call time.
		addMember(l,InRect);
		addMember(l,ToString);
		// true marks each field as an instance member, so its accessors expect the rectangle in
		// slot 1.
		addMember(l,"x",get_x,set_x,true);
		addMember(l,"y",get_y,set_y,true);
		addMember(l,"dx",get_dx,set_dx,true);
		addMember(l,"dy",get_dy,set_dy,true);
		addMember(l,"minX",get_minX,set_minX,true);
		addMember(l,"minY",get_minY,set_minY,true);
		addMember(l,"maxX",get_maxX,set_maxX,true);
		addMember(l,"maxY",get_maxY,set_maxY,true);
		// Only RECT is given, with no parent type, so Lua sees only the members registered above.
		createTypeMetatable(l,constructor, typeof(RogueLib.RECT));
	}
}
