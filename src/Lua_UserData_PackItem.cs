/*
 * Binds UserData.PackItem for Lua through SLua. It gives read/write access to the string
 * properties Id, ProductId, Name and Image, the Int32 Price, and the static Dict that maps strings
 * to PackItem objects. Instance callbacks take the object from the first stack slot via checkSelf
 * and the new value from slot 2, while the Dict accessors touch no instance. reg fills the type
 * table before createTypeMetatable completes it with the constructor.
 */
using System;
using LuaInterface;
using SLua;
using System.Collections.Generic;
public class Lua_UserData_PackItem : LuaObject {
	/// <summary>
	/// Creates a fresh PackItem with its parameterless constructor and pushes it to Lua, returning
	/// one value.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int constructor(IntPtr l) {
		try {
			UserData.PackItem o;
			o=new UserData.PackItem();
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
			// The cast throws if argument 1 is not a PackItem, and the catch below reports that as
			// a Lua error with the exception text.
			UserData.PackItem self=(UserData.PackItem)checkSelf(l);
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
			UserData.PackItem self=(UserData.PackItem)checkSelf(l);
			// The value must convert to a string. If checkType throws, the catch raises a Lua
			// error before the assignment, so Id is left unchanged.
			checkType(l,2,out System.String v);
			self.Id=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_ProductId(IntPtr l) {
		try {
			UserData.PackItem self=(UserData.PackItem)checkSelf(l);
			pushValue(l,self.ProductId);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_ProductId(IntPtr l) {
		try {
			UserData.PackItem self=(UserData.PackItem)checkSelf(l);
			checkType(l,2,out System.String v);
			self.ProductId=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Name(IntPtr l) {
		try {
			UserData.PackItem self=(UserData.PackItem)checkSelf(l);
			pushValue(l,self.Name);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Name(IntPtr l) {
		try {
			UserData.PackItem self=(UserData.PackItem)checkSelf(l);
			checkType(l,2,out System.String v);
			self.Name=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Image(IntPtr l) {
		try {
			UserData.PackItem self=(UserData.PackItem)checkSelf(l);
			pushValue(l,self.Image);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Image(IntPtr l) {
		try {
			UserData.PackItem self=(UserData.PackItem)checkSelf(l);
			checkType(l,2,out System.String v);
			self.Image=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Price(IntPtr l) {
		try {
			UserData.PackItem self=(UserData.PackItem)checkSelf(l);
			pushValue(l,self.Price);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Price(IntPtr l) {
		try {
			UserData.PackItem self=(UserData.PackItem)checkSelf(l);
			checkType(l,2,out System.Int32 v);
			self.Price=v;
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
			// Dict is static, so no object is read from the stack before it is pushed.
			pushValue(l,UserData.PackItem.Dict);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_Dict(IntPtr l) {
		try {
			// The replacement dictionary is read from slot 2 like the instance setters, and
			// assigning it replaces the static reference for every PackItem user at once.
			checkType(l,2,out System.Collections.Generic.Dictionary<System.String, UserData.PackItem> v);
			UserData.PackItem.Dict=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	static public void reg(IntPtr l) {
		getTypeTable(l,"UserData.PackItem");
		addMember(l,"Id",get_Id,set_Id,true);
		addMember(l,"ProductId",get_ProductId,set_ProductId,true);
		addMember(l,"Name",get_Name,set_Name,true);
		addMember(l,"Image",get_Image,set_Image,true);
		addMember(l,"Price",get_Price,set_Price,true);
		// Passing false registers Dict as a static member on the type table rather than a
		// per-instance property.
		addMember(l,"Dict",get_Dict,set_Dict,false);
		createTypeMetatable(l,constructor, typeof(UserData.PackItem));
	}
}
