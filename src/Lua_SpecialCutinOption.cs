/*
 * Exposes SpecialCutinOption to Lua as a plain data object. It has a no-argument constructor,
 * read-write accessors for the string members Id, Title, Message, MoveTo and NextUrl and the int
 * Pose, and the static Dict that maps string keys to options. Each instance accessor takes the
 * option from checkSelf, and each setter takes its value from slot 2. The Dict accessors check no
 * self, so they reach the one shared dictionary. An option built or filled here is what
 * Lua_SpecialCutin's Open_s, OpenL_s and Init read back with checkType.
 */
using System;
using LuaInterface;
using SLua;
using System.Collections.Generic;
/// <summary>
/// Binds SpecialCutinOption to Lua: the texts and pose of a cut-in, and the shared Dict of them.
/// </summary>
public class Lua_SpecialCutinOption : LuaObject {
	/// <summary>
	/// Pushes a fresh option that Lua can then fill in through the setters below.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int constructor(IntPtr l) {
		try {
			SpecialCutinOption o;
			o=new SpecialCutinOption();
			pushValue(l,o);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Id(IntPtr l) {
		try {
			SpecialCutinOption self=(SpecialCutinOption)checkSelf(l);
			pushValue(l,self.Id);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Id(IntPtr l) {
		try {
			SpecialCutinOption self=(SpecialCutinOption)checkSelf(l);
			string v;
			// A Lua value that checkType cannot read as a string raises an error here, before Id
			// is assigned. A failed set therefore leaves the old value in place.
			checkType(l,2,out v);
			self.Id=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Title(IntPtr l) {
		try {
			SpecialCutinOption self=(SpecialCutinOption)checkSelf(l);
			pushValue(l,self.Title);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Title(IntPtr l) {
		try {
			SpecialCutinOption self=(SpecialCutinOption)checkSelf(l);
			string v;
			checkType(l,2,out v);
			self.Title=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Message(IntPtr l) {
		try {
			SpecialCutinOption self=(SpecialCutinOption)checkSelf(l);
			pushValue(l,self.Message);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Message(IntPtr l) {
		try {
			SpecialCutinOption self=(SpecialCutinOption)checkSelf(l);
			string v;
			checkType(l,2,out v);
			self.Message=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_MoveTo(IntPtr l) {
		try {
			SpecialCutinOption self=(SpecialCutinOption)checkSelf(l);
			pushValue(l,self.MoveTo);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_MoveTo(IntPtr l) {
		try {
			SpecialCutinOption self=(SpecialCutinOption)checkSelf(l);
			string v;
			checkType(l,2,out v);
			self.MoveTo=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_NextUrl(IntPtr l) {
		try {
			SpecialCutinOption self=(SpecialCutinOption)checkSelf(l);
			pushValue(l,self.NextUrl);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_NextUrl(IntPtr l) {
		try {
			SpecialCutinOption self=(SpecialCutinOption)checkSelf(l);
			string v;
			checkType(l,2,out v);
			self.NextUrl=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Pose(IntPtr l) {
		try {
			SpecialCutinOption self=(SpecialCutinOption)checkSelf(l);
			pushValue(l,self.Pose);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Pose(IntPtr l) {
		try {
			SpecialCutinOption self=(SpecialCutinOption)checkSelf(l);
			int v;
			// Pose is read as an int. For example, a Lua number 2 passes checkType and the option
			// then holds Pose 2.
			checkType(l,2,out v);
			self.Pose=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Dict(IntPtr l) {
		try {
			pushValue(l,SpecialCutinOption.Dict);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Replaces the static dictionary itself rather than adding entries to it, so every later read
	/// of Dict, from Lua or C#, sees the new one. The value comes from slot 2, and slot 1 is left
	/// unread.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Dict(IntPtr l) {
		try {
			Dictionary<string, SpecialCutinOption> v;
			checkType(l,2,out v);
			SpecialCutinOption.Dict=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"SpecialCutinOption");
		addMember(l,"Id",get_Id,set_Id,true);
		addMember(l,"Title",get_Title,set_Title,true);
		addMember(l,"Message",get_Message,set_Message,true);
		addMember(l,"MoveTo",get_MoveTo,set_MoveTo,true);
		addMember(l,"NextUrl",get_NextUrl,set_NextUrl,true);
		addMember(l,"Pose",get_Pose,set_Pose,true);
		// Dict is registered with false, as a static member of the type table, while the six
		// per-option members use true.
		addMember(l,"Dict",get_Dict,set_Dict,false);
		// Unlike the SpecialCutin binding, this one gives no base type.
		createTypeMetatable(l,constructor, typeof(SpecialCutinOption));
	}
}
