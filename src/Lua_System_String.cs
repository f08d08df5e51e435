/*
 * Every public static method except reg follows one pattern: it reads its arguments off the Lua
 * stack at handle l, calls the matching string member, pushes any result and returns the number of
 * values pushed. Overloaded members choose a branch either by argument count from lua_gettop or by
 * matchType over the argument types, and the first branch that fits wins. Instance wrappers get
 * the string from slot 1 through checkSelf and their arguments from slot 2 on, while the _s
 * wrappers read their arguments from slot 1. Every wrapper turns a .NET exception into a Lua
 * error, and reg must run to make any of them reachable from Lua.
 */
using System;
using LuaInterface;
using SLua;
using System.Collections.Generic;
/// <summary>
/// Binds System.String to Lua: its public methods and properties, called on a string or as static functions.
/// </summary>
public class Lua_System_String : LuaObject {
	/// <summary>
	/// The attribute marks the method as a native LuaCSFunction callback, so Lua can call it
	/// directly. Slot 1 is never read here, so real arguments start at slot 2, and the overload is
	/// chosen by count alone. For example, a call with one char array gives argc 2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int constructor(IntPtr l) {
		try {
			// argc counts every stack slot, including the unread slot 1. One, two or three real
			// arguments therefore show up as 2, 3 or 4.
			int argc = LuaDLL.lua_gettop(l);
			string o;
			// Single char-array argument: the new string takes all of the array's chars in order.
			if(argc==2){
				char[] a1;
				checkType(l,2,out a1);
				o=new string(a1);
				pushValue(l,o);
				return 1;
			}
			else if(argc==4){
				// Array, start and count: new string(a1,a2,a3) takes a3 chars starting at a1[a2].
				// For example, {'a','b','c','d'}, 1, 2 gives "bc". A range past the array's end
				// throws, and the catch reports it to Lua.
				char[] a1;
				checkType(l,2,out a1);
				int a2;
				checkType(l,3,out a2);
				int a3;
				checkType(l,4,out a3);
				o=new string(a1,a2,a3);
				pushValue(l,o);
				return 1;
			}
			else if(argc==3){
				// A char and a repeat count: 'x', 3 gives "xxx". A negative count throws and ends
				// up as a Lua error.
				char a1;
				checkType(l,2,out a1);
				int a2;
				checkType(l,3,out a2);
				o=new string(a1,a2);
				pushValue(l,o);
				return 1;
			}
			// Reached for any other count, including a call with no real arguments. luaL_error
			// raises a Lua error, and the following return 0 only gives this path a value.
			LuaDLL.luaL_error(l,"New object failed.");
			return 0;
		}
		catch(Exception e) {
			// The exception's full text, with type, message and stack trace, becomes the Lua error
			// message, so a .NET failure surfaces inside Lua rather than escaping through the
			// native callback.
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Static wrapper with no receiver, so the single argument sits in slot 1. string.Intern
	/// returns the pooled instance equal to a1, adding a1 to the pool first when no equal string is
	/// there.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Intern_s(IntPtr l) {
		try {
			string a1;
			checkType(l,1,out a1);
			var ret=string.Intern(a1);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int IsInterned_s(IntPtr l) {
		try {
			string a1;
			checkType(l,1,out a1);
			// string.IsInterned returns the pooled instance when one exists, and null otherwise.
			// That null is passed to pushValue as is, so a Lua caller must handle both outcomes.
			var ret=string.IsInterned(a1);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// String comparison: the result is negative, zero or positive as a1 sorts before, equal to or
	/// after a2. For example, "a" against "b" gives a negative number.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Compare_s(IntPtr l) {
		try {
			int argc = LuaDLL.lua_gettop(l);
			// Start index 1 makes matchType test the types from slot 1 on, because there is no
			// receiver. Branches run top to bottom, so a value set that fits two signatures always
			// takes the earlier one.
			if(matchType(l,argc,1,typeof(string),typeof(string))){
				string a1;
				checkType(l,1,out a1);
				string a2;
				checkType(l,2,out a2);
				var ret=string.Compare(a1,a2);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,1,typeof(string),typeof(string),typeof(bool))){
				string a1;
				checkType(l,1,out a1);
				string a2;
				checkType(l,2,out a2);
				bool a3;
				checkType(l,3,out a3);
				var ret=string.Compare(a1,a2,a3);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,1,typeof(string),typeof(string),typeof(System.StringComparison))){
				string a1;
				checkType(l,1,out a1);
				string a2;
				checkType(l,2,out a2);
				System.StringComparison a3;
				checkEnum(l,3,out a3);
				var ret=string.Compare(a1,a2,a3);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,1,typeof(string),typeof(string),typeof(System.Globalization.CultureInfo),typeof(System.Globalization.CompareOptions))){
				string a1;
				checkType(l,1,out a1);
				string a2;
				checkType(l,2,out a2);
				System.Globalization.CultureInfo a3;
				checkType(l,3,out a3);
				System.Globalization.CompareOptions a4;
				checkEnum(l,4,out a4);
				var ret=string.Compare(a1,a2,a3,a4);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,1,typeof(string),typeof(string),typeof(bool),typeof(System.Globalization.CultureInfo))){
				string a1;
				checkType(l,1,out a1);
				string a2;
				checkType(l,2,out a2);
				bool a3;
				checkType(l,3,out a3);
				System.Globalization.CultureInfo a4;
				checkType(l,4,out a4);
				var ret=string.Compare(a1,a2,a3,a4);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,1,typeof(string),typeof(int),typeof(string),typeof(int),typeof(int))){
				string a1;
				checkType(l,1,out a1);
				int a2;
				checkType(l,2,out a2);
				string a3;
				checkType(l,3,out a3);
				int a4;
				checkType(l,4,out a4);
				int a5;
				checkType(l,5,out a5);
				var ret=string.Compare(a1,a2,a3,a4,a5);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,1,typeof(string),typeof(int),typeof(string),typeof(int),typeof(int),typeof(bool))){
				string a1;
				checkType(l,1,out a1);
				int a2;
				checkType(l,2,out a2);
				string a3;
				checkType(l,3,out a3);
				int a4;
				checkType(l,4,out a4);
				int a5;
				checkType(l,5,out a5);
				bool a6;
				checkType(l,6,out a6);
				var ret=string.Compare(a1,a2,a3,a4,a5,a6);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,1,typeof(string),typeof(int),typeof(string),typeof(int),typeof(int),typeof(bool),typeof(System.Globalization.CultureInfo))){
				string a1;
				checkType(l,1,out a1);
				int a2;
				checkType(l,2,out a2);
				string a3;
				checkType(l,3,out a3);
				int a4;
				checkType(l,4,out a4);
				int a5;
				checkType(l,5,out a5);
				bool a6;
				checkType(l,6,out a6);
				System.Globalization.CultureInfo a7;
				checkType(l,7,out a7);
				var ret=string.Compare(a1,a2,a3,a4,a5,a6,a7);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,1,typeof(string),typeof(int),typeof(string),typeof(int),typeof(int),typeof(System.Globalization.CultureInfo),typeof(System.Globalization.CompareOptions))){
				string a1;
				checkType(l,1,out a1);
				int a2;
				checkType(l,2,out a2);
				string a3;
				checkType(l,3,out a3);
				int a4;
				checkType(l,4,out a4);
				int a5;
				checkType(l,5,out a5);
				System.Globalization.CultureInfo a6;
				checkType(l,6,out a6);
				System.Globalization.CompareOptions a7;
				checkEnum(l,7,out a7);
				var ret=string.Compare(a1,a2,a3,a4,a5,a6,a7);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,1,typeof(string),typeof(int),typeof(string),typeof(int),typeof(int),typeof(System.StringComparison))){
				string a1;
				checkType(l,1,out a1);
				int a2;
				checkType(l,2,out a2);
				string a3;
				checkType(l,3,out a3);
				int a4;
				checkType(l,4,out a4);
				int a5;
				checkType(l,5,out a5);
				System.StringComparison a6;
				checkEnum(l,6,out a6);
				var ret=string.Compare(a1,a2,a3,a4,a5,a6);
				pushValue(l,ret);
				return 1;
			}
			// No signature fitted the argument count and types, so the call fails with a Lua
			// error.
			LuaDLL.luaL_error(l,"No matched override function to call");
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Ordinal comparison looks only at UTF-16 code values, so "a" (97) against "B" (66) gives a
	/// positive number, whatever the culture.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int CompareOrdinal_s(IntPtr l) {
		try {
			int argc = LuaDLL.lua_gettop(l);
			// Overloads differ only in count, so argc alone chooses the branch, and checkType then
			// converts each slot to the expected type.
			if(argc==2){
				string a1;
				checkType(l,1,out a1);
				string a2;
				checkType(l,2,out a2);
				var ret=string.CompareOrdinal(a1,a2);
				pushValue(l,ret);
				return 1;
			}
			else if(argc==5){
				string a1;
				checkType(l,1,out a1);
				int a2;
				checkType(l,2,out a2);
				string a3;
				checkType(l,3,out a3);
				int a4;
				checkType(l,4,out a4);
				int a5;
				checkType(l,5,out a5);
				var ret=string.CompareOrdinal(a1,a2,a3,a4,a5);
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
	/// <summary>
	/// Instance comparison of the receiver with slot 2, giving a negative, zero or positive result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int CompareTo(IntPtr l) {
		try {
			int argc = LuaDLL.lua_gettop(l);
			// The object overload is tested before the string one. Whenever matchType accepts the
			// argument as object, this branch runs and the string branch below is not reached for
			// that call.
			if(matchType(l,argc,2,typeof(object))){
				string self=(string)checkSelf(l);
				object a1;
				checkType(l,2,out a1);
				var ret=self.CompareTo(a1);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,2,typeof(string))){
				string self=(string)checkSelf(l);
				string a1;
				checkType(l,2,out a1);
				var ret=self.CompareTo(a1);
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
	/// <summary>
	/// Suffix test on the receiver. For example, "hello" with "lo" gives true.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int EndsWith(IntPtr l) {
		try {
			int argc = LuaDLL.lua_gettop(l);
			// The one-string overload leaves the comparison rules to the .NET default for
			// EndsWith(string).
			if(matchType(l,argc,2,typeof(string))){
				string self=(string)checkSelf(l);
				string a1;
				checkType(l,2,out a1);
				var ret=self.EndsWith(a1);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,2,typeof(string),typeof(System.StringComparison))){
				string self=(string)checkSelf(l);
				string a1;
				checkType(l,2,out a1);
				System.StringComparison a2;
				checkEnum(l,3,out a2);
				var ret=self.EndsWith(a1,a2);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,2,typeof(string),typeof(bool),typeof(System.Globalization.CultureInfo))){
				string self=(string)checkSelf(l);
				string a1;
				checkType(l,2,out a1);
				bool a2;
				checkType(l,3,out a2);
				System.Globalization.CultureInfo a3;
				checkType(l,4,out a3);
				var ret=self.EndsWith(a1,a2,a3);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,2,typeof(char))){
				string self=(string)checkSelf(l);
				char a1;
				checkType(l,2,out a1);
				var ret=self.EndsWith(a1);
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
	/// <summary>
	/// Slot 1 is read as the receiver, but the equality test compares slots 2 and 3, so the call
	/// needs three values.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int op_Equality(IntPtr l) {
		try {
			string self=(string)checkSelf(l);
			string a1;
			checkType(l,2,out a1);
			string a2;
			checkType(l,3,out a2);
			// String == compares contents, so two distinct instances with the same text give true,
			// and two nulls are equal.
			var ret=a1==a2;
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Same slot layout as op_Equality: the receiver in slot 1, with slots 2 and 3 compared.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int op_Inequality(IntPtr l) {
		try {
			string self=(string)checkSelf(l);
			string a1;
			checkType(l,2,out a1);
			string a2;
			checkType(l,3,out a2);
			// Content inequality, the negation of the == result above.
			var ret=a1!=a2;
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Hash of the receiver. argc 1 means only the receiver was passed.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetHashCode(IntPtr l) {
		try {
			int argc = LuaDLL.lua_gettop(l);
			if(argc==1){
				string self=(string)checkSelf(l);
				var ret=self.GetHashCode();
				pushValue(l,ret);
				return 1;
			}
			else if(argc==2){
				string self=(string)checkSelf(l);
				System.StringComparison a1;
				checkEnum(l,2,out a1);
				var ret=self.GetHashCode(a1);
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
	/// <summary>
	/// Prefix test, mirroring EndsWith branch for branch. For example, "hello" with "he" gives
	/// true.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int StartsWith(IntPtr l) {
		try {
			int argc = LuaDLL.lua_gettop(l);
			if(matchType(l,argc,2,typeof(string))){
				string self=(string)checkSelf(l);
				string a1;
				checkType(l,2,out a1);
				var ret=self.StartsWith(a1);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,2,typeof(string),typeof(System.StringComparison))){
				string self=(string)checkSelf(l);
				string a1;
				checkType(l,2,out a1);
				System.StringComparison a2;
				checkEnum(l,3,out a2);
				var ret=self.StartsWith(a1,a2);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,2,typeof(string),typeof(bool),typeof(System.Globalization.CultureInfo))){
				string self=(string)checkSelf(l);
				string a1;
				checkType(l,2,out a1);
				bool a2;
				checkType(l,3,out a2);
				System.Globalization.CultureInfo a3;
				checkType(l,4,out a3);
				var ret=self.StartsWith(a1,a2,a3);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,2,typeof(char))){
				string self=(string)checkSelf(l);
				char a1;
				checkType(l,2,out a1);
				var ret=self.StartsWith(a1);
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
	/// <summary>
	/// string.Clone gives back the same instance typed as object, and that object is pushed.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Clone(IntPtr l) {
		try {
			string self=(string)checkSelf(l);
			var ret=self.Clone();
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Copies a4 chars of the receiver from index a1 into array a2 at index a3. An out-of-range
	/// index or count throws and becomes a Lua error.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int CopyTo(IntPtr l) {
		try {
			string self=(string)checkSelf(l);
			int a1;
			checkType(l,2,out a1);
			char[] a2;
			checkType(l,3,out a2);
			int a3;
			checkType(l,4,out a3);
			int a4;
			checkType(l,5,out a4);
			self.CopyTo(a1,a2,a3,a4);
			// CopyTo returns nothing, so no value is pushed and the wrapper reports zero results.
			// The filled array is not pushed back.
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Char array of the receiver, either whole or a slice chosen by argument count.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ToCharArray(IntPtr l) {
		try {
			int argc = LuaDLL.lua_gettop(l);
			if(argc==1){
				string self=(string)checkSelf(l);
				var ret=self.ToCharArray();
				pushValue(l,ret);
				return 1;
			}
			else if(argc==3){
				string self=(string)checkSelf(l);
				int a1;
				checkType(l,2,out a1);
				int a2;
				checkType(l,3,out a2);
				var ret=self.ToCharArray(a1,a2);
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
	/// <summary>
	/// True for null and for "". Any other string gives false, even one of only spaces.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int IsNullOrEmpty_s(IntPtr l) {
		try {
			string a1;
			checkType(l,1,out a1);
			var ret=string.IsNullOrEmpty(a1);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Like IsNullOrEmpty, but it also returns true for strings made only of whitespace, such as
	/// spaces and tabs.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int IsNullOrWhiteSpace_s(IntPtr l) {
		try {
			string a1;
			checkType(l,1,out a1);
			var ret=string.IsNullOrWhiteSpace(a1);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetPinnableReference(IntPtr l) {
		try {
			string self=(string)checkSelf(l);
			// The local has no ref, so the returned reference is read into a plain char. The char
			// value at that reference is pushed, not a reference to it.
			var ret=self.GetPinnableReference();
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Without an argument or with an IFormatProvider, ToString on a string returns that same
	/// string, so the provider has no effect on the text.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ToString(IntPtr l) {
		try {
			int argc = LuaDLL.lua_gettop(l);
			if(argc==1){
				string self=(string)checkSelf(l);
				var ret=self.ToString();
				pushValue(l,ret);
				return 1;
			}
			else if(argc==2){
				string self=(string)checkSelf(l);
				System.IFormatProvider a1;
				checkType(l,2,out a1);
				var ret=self.ToString(a1);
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
	static public int GetEnumerator(IntPtr l) {
		try {
			string self=(string)checkSelf(l);
			// The CharEnumerator is pushed as an object. A Lua caller has to drive it through its
			// own methods, because this wrapper only hands it back.
			var ret=self.GetEnumerator();
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int EnumerateRunes(IntPtr l) {
		try {
			string self=(string)checkSelf(l);
			// Rune enumerator over the receiver. Each item is a whole Unicode scalar value, so a
			// surrogate pair counts as one step.
			var ret=self.EnumerateRunes();
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetTypeCode(IntPtr l) {
		try {
			string self=(string)checkSelf(l);
			var ret=self.GetTypeCode();
			// The TypeCode is cast to int and pushed with pushEnum, so Lua receives the enum's
			// integer value, not its name.
			pushEnum(l,(int)ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Normalization test. argc 1 uses the default form, and argc 2 takes a NormalizationForm read
	/// by checkEnum.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int IsNormalized(IntPtr l) {
		try {
			int argc = LuaDLL.lua_gettop(l);
			if(argc==1){
				string self=(string)checkSelf(l);
				var ret=self.IsNormalized();
				pushValue(l,ret);
				return 1;
			}
			else if(argc==2){
				string self=(string)checkSelf(l);
				System.Text.NormalizationForm a1;
				checkEnum(l,2,out a1);
				var ret=self.IsNormalized(a1);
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
	/// <summary>
	/// Normalize returns a new string in the requested form. The default form composes, so
	/// base-plus-combining sequences merge where a composed character exists.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Normalize(IntPtr l) {
		try {
			int argc = LuaDLL.lua_gettop(l);
			if(argc==1){
				string self=(string)checkSelf(l);
				var ret=self.Normalize();
				pushValue(l,ret);
				return 1;
			}
			else if(argc==2){
				string self=(string)checkSelf(l);
				System.Text.NormalizationForm a1;
				checkEnum(l,2,out a1);
				var ret=self.Normalize(a1);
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
	static public int Concat_s(IntPtr l) {
		try {
			int argc = LuaDLL.lua_gettop(l);
			// The three object branches come first, so if matchType accepts strings as object, two
			// or three strings are joined there. The text is the same as with the string
			// overloads, and a null object adds nothing.
			if(matchType(l,argc,1,typeof(object))){
				object a1;
				checkType(l,1,out a1);
				var ret=string.Concat(a1);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,1,typeof(object),typeof(object))){
				object a1;
				checkType(l,1,out a1);
				object a2;
				checkType(l,2,out a2);
				var ret=string.Concat(a1,a2);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,1,typeof(object),typeof(object),typeof(object))){
				object a1;
				checkType(l,1,out a1);
				object a2;
				checkType(l,2,out a2);
				object a3;
				checkType(l,3,out a3);
				var ret=string.Concat(a1,a2,a3);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,1,typeof(object[]))){
				object[] a1;
				checkParams(l,1,out a1);
				var ret=string.Concat(a1);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,1,typeof(System.Collections.Generic.IEnumerable<string>))){
				System.Collections.Generic.IEnumerable<string> a1;
				checkType(l,1,out a1);
				var ret=string.Concat(a1);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,1,typeof(string),typeof(string))){
				string a1;
				checkType(l,1,out a1);
				string a2;
				checkType(l,2,out a2);
				var ret=string.Concat(a1,a2);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,1,typeof(string),typeof(string),typeof(string))){
				string a1;
				checkType(l,1,out a1);
				string a2;
				checkType(l,2,out a2);
				string a3;
				checkType(l,3,out a3);
				var ret=string.Concat(a1,a2,a3);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,1,typeof(string),typeof(string),typeof(string),typeof(string))){
				string a1;
				checkType(l,1,out a1);
				string a2;
				checkType(l,2,out a2);
				string a3;
				checkType(l,3,out a3);
				string a4;
				checkType(l,4,out a4);
				var ret=string.Concat(a1,a2,a3,a4);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,1,typeof(string[]))){
				string[] a1;
				checkParams(l,1,out a1);
				var ret=string.Concat(a1);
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
	/// <summary>
	/// Composite formatting. For example, "{0}-{1}" with 1 and 2 gives "1-2". A placeholder index
	/// with no matching argument throws FormatException, which becomes a Lua error.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Format_s(IntPtr l) {
		try {
			int argc = LuaDLL.lua_gettop(l);
			if(matchType(l,argc,1,typeof(string),typeof(object))){
				string a1;
				checkType(l,1,out a1);
				object a2;
				checkType(l,2,out a2);
				var ret=string.Format(a1,a2);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,1,typeof(string),typeof(object),typeof(object))){
				string a1;
				checkType(l,1,out a1);
				object a2;
				checkType(l,2,out a2);
				object a3;
				checkType(l,3,out a3);
				var ret=string.Format(a1,a2,a3);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,1,typeof(string),typeof(object),typeof(object),typeof(object))){
				string a1;
				checkType(l,1,out a1);
				object a2;
				checkType(l,2,out a2);
				object a3;
				checkType(l,3,out a3);
				object a4;
				checkType(l,4,out a4);
				var ret=string.Format(a1,a2,a3,a4);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,1,typeof(string),typeof(object[]))){
				string a1;
				checkType(l,1,out a1);
				object[] a2;
				checkParams(l,2,out a2);
				var ret=string.Format(a1,a2);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,1,typeof(System.IFormatProvider),typeof(string),typeof(object))){
				System.IFormatProvider a1;
				checkType(l,1,out a1);
				string a2;
				checkType(l,2,out a2);
				object a3;
				checkType(l,3,out a3);
				var ret=string.Format(a1,a2,a3);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,1,typeof(System.IFormatProvider),typeof(string),typeof(object),typeof(object))){
				System.IFormatProvider a1;
				checkType(l,1,out a1);
				string a2;
				checkType(l,2,out a2);
				object a3;
				checkType(l,3,out a3);
				object a4;
				checkType(l,4,out a4);
				var ret=string.Format(a1,a2,a3,a4);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,1,typeof(System.IFormatProvider),typeof(string),typeof(object),typeof(object),typeof(object))){
				System.IFormatProvider a1;
				checkType(l,1,out a1);
				string a2;
				checkType(l,2,out a2);
				object a3;
				checkType(l,3,out a3);
				object a4;
				checkType(l,4,out a4);
				object a5;
				checkType(l,5,out a5);
				var ret=string.Format(a1,a2,a3,a4,a5);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,1,typeof(System.IFormatProvider),typeof(string),typeof(object[]))){
				System.IFormatProvider a1;
				checkType(l,1,out a1);
				string a2;
				checkType(l,2,out a2);
				object[] a3;
				checkParams(l,3,out a3);
				var ret=string.Format(a1,a2,a3);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,1,typeof(System.IFormatProvider),typeof(System.Text.CompositeFormat),typeof(object[]))){
				System.IFormatProvider a1;
				checkType(l,1,out a1);
				System.Text.CompositeFormat a2;
				checkType(l,2,out a2);
				object[] a3;
				checkParams(l,3,out a3);
				var ret=string.Format(a1,a2,a3);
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
	/// <summary>
	/// Inserts a2 at 0-based index a1 and returns a new string. For example, "abc" with 1, "X"
	/// gives "aXc". An index past Length throws.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Insert(IntPtr l) {
		try {
			string self=(string)checkSelf(l);
			int a1;
			checkType(l,2,out a1);
			string a2;
			checkType(l,3,out a2);
			var ret=self.Insert(a1,a2);
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Join_s(IntPtr l) {
		try {
			int argc = LuaDLL.lua_gettop(l);
			// Char separator with params strings. For example, ',' with "a", "b" gives "a,b".
			if(matchType(l,argc,1,typeof(char),typeof(string[]))){
				char a1;
				checkType(l,1,out a1);
				string[] a2;
				checkParams(l,2,out a2);
				var ret=string.Join(a1,a2);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,1,typeof(string),typeof(string[]))){
				string a1;
				checkType(l,1,out a1);
				string[] a2;
				checkParams(l,2,out a2);
				var ret=string.Join(a1,a2);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,1,typeof(char),typeof(string[]),typeof(int),typeof(int))){
				char a1;
				checkType(l,1,out a1);
				string[] a2;
				checkType(l,2,out a2);
				int a3;
				checkType(l,3,out a3);
				int a4;
				checkType(l,4,out a4);
				var ret=string.Join(a1,a2,a3,a4);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,1,typeof(string),typeof(string[]),typeof(int),typeof(int))){
				string a1;
				checkType(l,1,out a1);
				string[] a2;
				checkType(l,2,out a2);
				int a3;
				checkType(l,3,out a3);
				int a4;
				checkType(l,4,out a4);
				var ret=string.Join(a1,a2,a3,a4);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,1,typeof(string),typeof(System.Collections.Generic.IEnumerable<string>))){
				string a1;
				checkType(l,1,out a1);
				System.Collections.Generic.IEnumerable<string> a2;
				checkType(l,2,out a2);
				var ret=string.Join(a1,a2);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,1,typeof(char),typeof(object[]))){
				char a1;
				checkType(l,1,out a1);
				object[] a2;
				checkParams(l,2,out a2);
				var ret=string.Join(a1,a2);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,1,typeof(string),typeof(object[]))){
				string a1;
				checkType(l,1,out a1);
				object[] a2;
				checkParams(l,2,out a2);
				var ret=string.Join(a1,a2);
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
	/// <summary>
	/// Left padding to a total width. For example, "7" with 3, '0' gives "007". When the width does
	/// not exceed Length the string comes back unchanged, and a negative width throws.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int PadLeft(IntPtr l) {
		try {
			int argc = LuaDLL.lua_gettop(l);
			// argc 2 pads with spaces, and argc 3 takes the pad char from slot 3.
			if(argc==2){
				string self=(string)checkSelf(l);
				int a1;
				checkType(l,2,out a1);
				var ret=self.PadLeft(a1);
				pushValue(l,ret);
				return 1;
			}
			else if(argc==3){
				string self=(string)checkSelf(l);
				int a1;
				checkType(l,2,out a1);
				char a2;
				checkType(l,3,out a2);
				var ret=self.PadLeft(a1,a2);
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
	/// <summary>
	/// Right padding to a total width. For example, "7" with 3, '.' gives "7..". The same width
	/// rules apply as for PadLeft.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int PadRight(IntPtr l) {
		try {
			int argc = LuaDLL.lua_gettop(l);
			if(argc==2){
				string self=(string)checkSelf(l);
				int a1;
				checkType(l,2,out a1);
				var ret=self.PadRight(a1);
				pushValue(l,ret);
				return 1;
			}
			else if(argc==3){
				string self=(string)checkSelf(l);
				int a1;
				checkType(l,2,out a1);
				char a2;
				checkType(l,3,out a2);
				var ret=self.PadRight(a1,a2);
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
	/// <summary>
	/// Removes chars by 0-based index, chosen by argument count.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Remove(IntPtr l) {
		try {
			int argc = LuaDLL.lua_gettop(l);
			// Start and count: "hello" with 1, 3 removes "ell" and gives "ho".
			if(argc==3){
				string self=(string)checkSelf(l);
				int a1;
				checkType(l,2,out a1);
				int a2;
				checkType(l,3,out a2);
				var ret=self.Remove(a1,a2);
				pushValue(l,ret);
				return 1;
			}
			else if(argc==2){
				string self=(string)checkSelf(l);
				int a1;
				checkType(l,2,out a1);
				var ret=self.Remove(a1);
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
	/// <summary>
	/// Replacement of every occurrence. The longest signature is tested first, then the
	/// StringComparison form, then the char and plain string forms.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Replace(IntPtr l) {
		try {
			int argc = LuaDLL.lua_gettop(l);
			// ignoreCase in slot 4 and a culture in slot 5 control how oldValue is matched.
			if(matchType(l,argc,2,typeof(string),typeof(string),typeof(bool),typeof(System.Globalization.CultureInfo))){
				string self=(string)checkSelf(l);
				string a1;
				checkType(l,2,out a1);
				string a2;
				checkType(l,3,out a2);
				bool a3;
				checkType(l,4,out a3);
				System.Globalization.CultureInfo a4;
				checkType(l,5,out a4);
				var ret=self.Replace(a1,a2,a3,a4);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,2,typeof(string),typeof(string),typeof(System.StringComparison))){
				string self=(string)checkSelf(l);
				string a1;
				checkType(l,2,out a1);
				string a2;
				checkType(l,3,out a2);
				System.StringComparison a3;
				checkEnum(l,4,out a3);
				var ret=self.Replace(a1,a2,a3);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,2,typeof(char),typeof(char))){
				string self=(string)checkSelf(l);
				char a1;
				checkType(l,2,out a1);
				char a2;
				checkType(l,3,out a2);
				var ret=self.Replace(a1,a2);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,2,typeof(string),typeof(string))){
				string self=(string)checkSelf(l);
				string a1;
				checkType(l,2,out a1);
				string a2;
				checkType(l,3,out a2);
				var ret=self.Replace(a1,a2);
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
	/// <summary>
	/// Rewrites every recognized newline sequence, such as CR, LF and CRLF.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ReplaceLineEndings(IntPtr l) {
		try {
			int argc = LuaDLL.lua_gettop(l);
			// With no argument the platform's Environment.NewLine is used. With one, the given
			// text replaces each newline, so "a\r\nb" with "\n" gives "a\nb".
			if(argc==1){
				string self=(string)checkSelf(l);
				var ret=self.ReplaceLineEndings();
				pushValue(l,ret);
				return 1;
			}
			else if(argc==2){
				string self=(string)checkSelf(l);
				string a1;
				checkType(l,2,out a1);
				var ret=self.ReplaceLineEndings(a1);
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
	/// <summary>
	/// Splitting on one or more separators. Branches run in the order listed, so a char or
	/// char-array form is chosen before a string form whenever matchType accepts both.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Split(IntPtr l) {
		try {
			int argc = LuaDLL.lua_gettop(l);
			// For example, "a,b,,c" split on ',' with RemoveEmptyEntries gives "a", "b", "c",
			// because the empty part between the two commas is dropped.
			if(matchType(l,argc,2,typeof(char),typeof(System.StringSplitOptions))){
				string self=(string)checkSelf(l);
				char a1;
				checkType(l,2,out a1);
				System.StringSplitOptions a2;
				checkEnum(l,3,out a2);
				var ret=self.Split(a1,a2);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,2,typeof(char),typeof(int),typeof(System.StringSplitOptions))){
				string self=(string)checkSelf(l);
				char a1;
				checkType(l,2,out a1);
				int a2;
				checkType(l,3,out a2);
				System.StringSplitOptions a3;
				checkEnum(l,4,out a3);
				var ret=self.Split(a1,a2,a3);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,2,typeof(char[]))){
				string self=(string)checkSelf(l);
				char[] a1;
				checkParams(l,2,out a1);
				var ret=self.Split(a1);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,2,typeof(char[]),typeof(int))){
				string self=(string)checkSelf(l);
				char[] a1;
				checkType(l,2,out a1);
				int a2;
				checkType(l,3,out a2);
				var ret=self.Split(a1,a2);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,2,typeof(char[]),typeof(System.StringSplitOptions))){
				string self=(string)checkSelf(l);
				char[] a1;
				checkType(l,2,out a1);
				System.StringSplitOptions a2;
				checkEnum(l,3,out a2);
				var ret=self.Split(a1,a2);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,2,typeof(char[]),typeof(int),typeof(System.StringSplitOptions))){
				string self=(string)checkSelf(l);
				char[] a1;
				checkType(l,2,out a1);
				int a2;
				checkType(l,3,out a2);
				System.StringSplitOptions a3;
				checkEnum(l,4,out a3);
				var ret=self.Split(a1,a2,a3);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,2,typeof(string),typeof(System.StringSplitOptions))){
				string self=(string)checkSelf(l);
				string a1;
				checkType(l,2,out a1);
				System.StringSplitOptions a2;
				checkEnum(l,3,out a2);
				var ret=self.Split(a1,a2);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,2,typeof(string),typeof(int),typeof(System.StringSplitOptions))){
				string self=(string)checkSelf(l);
				string a1;
				checkType(l,2,out a1);
				int a2;
				checkType(l,3,out a2);
				System.StringSplitOptions a3;
				checkEnum(l,4,out a3);
				var ret=self.Split(a1,a2,a3);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,2,typeof(string[]),typeof(System.StringSplitOptions))){
				string self=(string)checkSelf(l);
				string[] a1;
				checkType(l,2,out a1);
				System.StringSplitOptions a2;
				checkEnum(l,3,out a2);
				var ret=self.Split(a1,a2);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,2,typeof(string[]),typeof(int),typeof(System.StringSplitOptions))){
				string self=(string)checkSelf(l);
				string[] a1;
				checkType(l,2,out a1);
				int a2;
				checkType(l,3,out a2);
				System.StringSplitOptions a3;
				checkEnum(l,4,out a3);
				var ret=self.Split(a1,a2,a3);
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
	/// <summary>
	/// 0-based extraction, chosen by count. "hello" with 1 gives "ello", and with 1, 3 gives "ell".
	/// A start or length past the end throws.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Substring(IntPtr l) {
		try {
			int argc = LuaDLL.lua_gettop(l);
			if(argc==2){
				string self=(string)checkSelf(l);
				int a1;
				checkType(l,2,out a1);
				var ret=self.Substring(a1);
				pushValue(l,ret);
				return 1;
			}
			else if(argc==3){
				string self=(string)checkSelf(l);
				int a1;
				checkType(l,2,out a1);
				int a2;
				checkType(l,3,out a2);
				var ret=self.Substring(a1,a2);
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
	/// <summary>
	/// Lowercasing with the current culture when argc is 1, or with the culture in slot 2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ToLower(IntPtr l) {
		try {
			int argc = LuaDLL.lua_gettop(l);
			if(argc==1){
				string self=(string)checkSelf(l);
				var ret=self.ToLower();
				pushValue(l,ret);
				return 1;
			}
			else if(argc==2){
				string self=(string)checkSelf(l);
				System.Globalization.CultureInfo a1;
				checkType(l,2,out a1);
				var ret=self.ToLower(a1);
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
	/// <summary>
	/// Culture-independent lowercasing. The result does not change with the current culture's
	/// casing rules.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ToLowerInvariant(IntPtr l) {
		try {
			string self=(string)checkSelf(l);
			var ret=self.ToLowerInvariant();
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Uppercasing with the current culture when argc is 1, or with the culture in slot 2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ToUpper(IntPtr l) {
		try {
			int argc = LuaDLL.lua_gettop(l);
			if(argc==1){
				string self=(string)checkSelf(l);
				var ret=self.ToUpper();
				pushValue(l,ret);
				return 1;
			}
			else if(argc==2){
				string self=(string)checkSelf(l);
				System.Globalization.CultureInfo a1;
				checkType(l,2,out a1);
				var ret=self.ToUpper(a1);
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
	/// <summary>
	/// Culture-independent uppercasing, the counterpart of ToLowerInvariant.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int ToUpperInvariant(IntPtr l) {
		try {
			string self=(string)checkSelf(l);
			var ret=self.ToUpperInvariant();
			pushValue(l,ret);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Trims both ends. The first branch passes no types to matchType, so it fits only when slot 1
	/// is the sole value and whitespace is trimmed. For example, "  hi  " gives "hi".
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Trim(IntPtr l) {
		try {
			int argc = LuaDLL.lua_gettop(l);
			if(matchType(l,argc,2)){
				string self=(string)checkSelf(l);
				var ret=self.Trim();
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,2,typeof(char))){
				string self=(string)checkSelf(l);
				char a1;
				checkType(l,2,out a1);
				var ret=self.Trim(a1);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,2,typeof(char[]))){
				string self=(string)checkSelf(l);
				char[] a1;
				checkParams(l,2,out a1);
				var ret=self.Trim(a1);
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
	/// <summary>
	/// The same three forms as Trim, applied only to the start. For example, "  hi  " gives "hi  ".
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int TrimStart(IntPtr l) {
		try {
			int argc = LuaDLL.lua_gettop(l);
			if(matchType(l,argc,2)){
				string self=(string)checkSelf(l);
				var ret=self.TrimStart();
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,2,typeof(char))){
				string self=(string)checkSelf(l);
				char a1;
				checkType(l,2,out a1);
				var ret=self.TrimStart(a1);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,2,typeof(char[]))){
				string self=(string)checkSelf(l);
				char[] a1;
				checkParams(l,2,out a1);
				var ret=self.TrimStart(a1);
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
	/// <summary>
	/// The same three forms as Trim, applied only to the end. For example, "  hi  " gives "  hi".
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int TrimEnd(IntPtr l) {
		try {
			int argc = LuaDLL.lua_gettop(l);
			if(matchType(l,argc,2)){
				string self=(string)checkSelf(l);
				var ret=self.TrimEnd();
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,2,typeof(char))){
				string self=(string)checkSelf(l);
				char a1;
				checkType(l,2,out a1);
				var ret=self.TrimEnd(a1);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,2,typeof(char[]))){
				string self=(string)checkSelf(l);
				char[] a1;
				checkParams(l,2,out a1);
				var ret=self.TrimEnd(a1);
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
	/// <summary>
	/// Substring or char test. Contains(string) compares ordinally, so "Hello" with "hello" gives
	/// false unless a StringComparison says otherwise.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int Contains(IntPtr l) {
		try {
			int argc = LuaDLL.lua_gettop(l);
			if(matchType(l,argc,2,typeof(string))){
				string self=(string)checkSelf(l);
				string a1;
				checkType(l,2,out a1);
				var ret=self.Contains(a1);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,2,typeof(string),typeof(System.StringComparison))){
				string self=(string)checkSelf(l);
				string a1;
				checkType(l,2,out a1);
				System.StringComparison a2;
				checkEnum(l,3,out a2);
				var ret=self.Contains(a1,a2);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,2,typeof(char))){
				string self=(string)checkSelf(l);
				char a1;
				checkType(l,2,out a1);
				var ret=self.Contains(a1);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,2,typeof(char),typeof(System.StringComparison))){
				string self=(string)checkSelf(l);
				char a1;
				checkType(l,2,out a1);
				System.StringComparison a2;
				checkEnum(l,3,out a2);
				var ret=self.Contains(a1,a2);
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
	/// <summary>
	/// Forward search returning a 0-based index, or -1 when nothing is found. For example, "hello"
	/// with 'l' gives 2, not Lua's 3.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int IndexOf(IntPtr l) {
		try {
			int argc = LuaDLL.lua_gettop(l);
			if(matchType(l,argc,2,typeof(char))){
				string self=(string)checkSelf(l);
				char a1;
				checkType(l,2,out a1);
				var ret=self.IndexOf(a1);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,2,typeof(char),typeof(int))){
				string self=(string)checkSelf(l);
				char a1;
				checkType(l,2,out a1);
				int a2;
				checkType(l,3,out a2);
				var ret=self.IndexOf(a1,a2);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,2,typeof(char),typeof(System.StringComparison))){
				string self=(string)checkSelf(l);
				char a1;
				checkType(l,2,out a1);
				System.StringComparison a2;
				checkEnum(l,3,out a2);
				var ret=self.IndexOf(a1,a2);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,2,typeof(char),typeof(int),typeof(int))){
				string self=(string)checkSelf(l);
				char a1;
				checkType(l,2,out a1);
				int a2;
				checkType(l,3,out a2);
				int a3;
				checkType(l,4,out a3);
				var ret=self.IndexOf(a1,a2,a3);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,2,typeof(string))){
				string self=(string)checkSelf(l);
				string a1;
				checkType(l,2,out a1);
				var ret=self.IndexOf(a1);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,2,typeof(string),typeof(int))){
				string self=(string)checkSelf(l);
				string a1;
				checkType(l,2,out a1);
				int a2;
				checkType(l,3,out a2);
				var ret=self.IndexOf(a1,a2);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,2,typeof(string),typeof(int),typeof(int))){
				string self=(string)checkSelf(l);
				string a1;
				checkType(l,2,out a1);
				int a2;
				checkType(l,3,out a2);
				int a3;
				checkType(l,4,out a3);
				var ret=self.IndexOf(a1,a2,a3);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,2,typeof(string),typeof(System.StringComparison))){
				string self=(string)checkSelf(l);
				string a1;
				checkType(l,2,out a1);
				System.StringComparison a2;
				checkEnum(l,3,out a2);
				var ret=self.IndexOf(a1,a2);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,2,typeof(string),typeof(int),typeof(System.StringComparison))){
				string self=(string)checkSelf(l);
				string a1;
				checkType(l,2,out a1);
				int a2;
				checkType(l,3,out a2);
				System.StringComparison a3;
				checkEnum(l,4,out a3);
				var ret=self.IndexOf(a1,a2,a3);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,2,typeof(string),typeof(int),typeof(int),typeof(System.StringComparison))){
				string self=(string)checkSelf(l);
				string a1;
				checkType(l,2,out a1);
				int a2;
				checkType(l,3,out a2);
				int a3;
				checkType(l,4,out a3);
				System.StringComparison a4;
				checkEnum(l,5,out a4);
				var ret=self.IndexOf(a1,a2,a3,a4);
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
	/// <summary>
	/// The first position of any char in the set, chosen by argument count. For example, "hello"
	/// with {'x','l','o'} gives 2, and with no match the result is -1.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int IndexOfAny(IntPtr l) {
		try {
			int argc = LuaDLL.lua_gettop(l);
			if(argc==2){
				string self=(string)checkSelf(l);
				char[] a1;
				checkType(l,2,out a1);
				var ret=self.IndexOfAny(a1);
				pushValue(l,ret);
				return 1;
			}
			else if(argc==3){
				string self=(string)checkSelf(l);
				char[] a1;
				checkType(l,2,out a1);
				int a2;
				checkType(l,3,out a2);
				var ret=self.IndexOfAny(a1,a2);
				pushValue(l,ret);
				return 1;
			}
			else if(argc==4){
				string self=(string)checkSelf(l);
				char[] a1;
				checkType(l,2,out a1);
				int a2;
				checkType(l,3,out a2);
				int a3;
				checkType(l,4,out a3);
				var ret=self.IndexOfAny(a1,a2,a3);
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
	/// <summary>
	/// Backward search giving the last 0-based index. For example, "hello" with 'l' gives 3.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int LastIndexOf(IntPtr l) {
		try {
			int argc = LuaDLL.lua_gettop(l);
			if(matchType(l,argc,2,typeof(char))){
				string self=(string)checkSelf(l);
				char a1;
				checkType(l,2,out a1);
				var ret=self.LastIndexOf(a1);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,2,typeof(char),typeof(int))){
				string self=(string)checkSelf(l);
				char a1;
				checkType(l,2,out a1);
				int a2;
				checkType(l,3,out a2);
				var ret=self.LastIndexOf(a1,a2);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,2,typeof(char),typeof(int),typeof(int))){
				string self=(string)checkSelf(l);
				char a1;
				checkType(l,2,out a1);
				int a2;
				checkType(l,3,out a2);
				int a3;
				checkType(l,4,out a3);
				var ret=self.LastIndexOf(a1,a2,a3);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,2,typeof(string))){
				string self=(string)checkSelf(l);
				string a1;
				checkType(l,2,out a1);
				var ret=self.LastIndexOf(a1);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,2,typeof(string),typeof(int))){
				string self=(string)checkSelf(l);
				string a1;
				checkType(l,2,out a1);
				int a2;
				checkType(l,3,out a2);
				var ret=self.LastIndexOf(a1,a2);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,2,typeof(string),typeof(int),typeof(int))){
				string self=(string)checkSelf(l);
				string a1;
				checkType(l,2,out a1);
				int a2;
				checkType(l,3,out a2);
				int a3;
				checkType(l,4,out a3);
				var ret=self.LastIndexOf(a1,a2,a3);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,2,typeof(string),typeof(System.StringComparison))){
				string self=(string)checkSelf(l);
				string a1;
				checkType(l,2,out a1);
				System.StringComparison a2;
				checkEnum(l,3,out a2);
				var ret=self.LastIndexOf(a1,a2);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,2,typeof(string),typeof(int),typeof(System.StringComparison))){
				string self=(string)checkSelf(l);
				string a1;
				checkType(l,2,out a1);
				int a2;
				checkType(l,3,out a2);
				System.StringComparison a3;
				checkEnum(l,4,out a3);
				var ret=self.LastIndexOf(a1,a2,a3);
				pushValue(l,ret);
				return 1;
			}
			else if(matchType(l,argc,2,typeof(string),typeof(int),typeof(int),typeof(System.StringComparison))){
				string self=(string)checkSelf(l);
				string a1;
				checkType(l,2,out a1);
				int a2;
				checkType(l,3,out a2);
				int a3;
				checkType(l,4,out a3);
				System.StringComparison a4;
				checkEnum(l,5,out a4);
				var ret=self.LastIndexOf(a1,a2,a3,a4);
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
	/// <summary>
	/// The last position of any char in the set, with an optional start and count for the backward
	/// search. It gives -1 on a miss.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int LastIndexOfAny(IntPtr l) {
		try {
			int argc = LuaDLL.lua_gettop(l);
			if(argc==2){
				string self=(string)checkSelf(l);
				char[] a1;
				checkType(l,2,out a1);
				var ret=self.LastIndexOfAny(a1);
				pushValue(l,ret);
				return 1;
			}
			else if(argc==3){
				string self=(string)checkSelf(l);
				char[] a1;
				checkType(l,2,out a1);
				int a2;
				checkType(l,3,out a2);
				var ret=self.LastIndexOfAny(a1,a2);
				pushValue(l,ret);
				return 1;
			}
			else if(argc==4){
				string self=(string)checkSelf(l);
				char[] a1;
				checkType(l,2,out a1);
				int a2;
				checkType(l,3,out a2);
				int a3;
				checkType(l,4,out a3);
				var ret=self.LastIndexOfAny(a1,a2,a3);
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
	/// <summary>
	/// Property getter registered as Length. It counts UTF-16 code units, so a character outside
	/// the Basic Multilingual Plane adds 2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Length(IntPtr l) {
		try {
			string self=(string)checkSelf(l);
			pushValue(l,self.Length);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Static getter: it reads no stack slot and always pushes string.Empty.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Empty(IntPtr l) {
		try {
			pushValue(l,string.Empty);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}
	/// <summary>
	/// Registration runs in a fixed order: the type table is opened, every wrapper is added, then
	/// the metatable is created with the constructor. Any wrapper left out of this list cannot be
	/// reached from Lua.
	/// </summary>
	static public void reg(IntPtr l) {
		// Opens the table named System.String that the following addMember calls fill.
		getTypeTable(l,"System.String");
		addMember(l,Intern_s);
		addMember(l,IsInterned_s);
		addMember(l,Compare_s);
		addMember(l,CompareOrdinal_s);
		addMember(l,CompareTo);
		addMember(l,EndsWith);
		addMember(l,op_Equality);
		addMember(l,op_Inequality);
		addMember(l,GetHashCode);
		addMember(l,StartsWith);
		addMember(l,Clone);
		addMember(l,CopyTo);
		addMember(l,ToCharArray);
		addMember(l,IsNullOrEmpty_s);
		addMember(l,IsNullOrWhiteSpace_s);
		addMember(l,GetPinnableReference);
		addMember(l,ToString);
		addMember(l,GetEnumerator);
		addMember(l,EnumerateRunes);
		addMember(l,GetTypeCode);
		addMember(l,IsNormalized);
		addMember(l,Normalize);
		addMember(l,Concat_s);
		addMember(l,Format_s);
		addMember(l,Insert);
		addMember(l,Join_s);
		addMember(l,PadLeft);
		addMember(l,PadRight);
		addMember(l,Remove);
		addMember(l,Replace);
		addMember(l,ReplaceLineEndings);
		addMember(l,Split);
		addMember(l,Substring);
		addMember(l,ToLower);
		addMember(l,ToLowerInvariant);
		addMember(l,ToUpper);
		addMember(l,ToUpperInvariant);
		addMember(l,Trim);
		addMember(l,TrimStart);
		addMember(l,TrimEnd);
		addMember(l,Contains);
		addMember(l,IndexOf);
		addMember(l,IndexOfAny);
		addMember(l,LastIndexOf);
		addMember(l,LastIndexOfAny);
		// Getter-only property with a null setter, so Length cannot be assigned from Lua. The
		// final true goes with a getter that reads a string instance through checkSelf.
		addMember(l,"Length",get_Length,null,true);
		// The final false goes with Empty's getter, which reads no instance.
		addMember(l,"Empty",get_Empty,null,false);
		// Finishes the type with constructor as its construction entry, bound to typeof(string).
		createTypeMetatable(l,constructor, typeof(string));
	}
}
