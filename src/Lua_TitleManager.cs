/*
 * Lets Lua scripts drive a TitleManager component through SLua. Instance wrappers fetch the target
 * object with checkSelf at stack index 1 and read their own arguments from index 2 on. They call
 * the matching C# method or field and return how many values they pushed: 1 for getters, 0 for
 * actions and setters. Static members (GetInstance_s, get_Instance) skip checkSelf. Every wrapper
 * turns an exception into a Lua error holding the exception text. reg publishes the methods,
 * fields and read-only properties under the Lua name "TitleManager".
 */
using System;
using SLua;
using LuaInterface;
public class Lua_TitleManager : LuaObject {
	public Lua_TitleManager() {}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OnTinyCheckEndDownload(IntPtr l) {
		try {
			TitleManager self=(TitleManager)checkSelf(l);
			System.Int32 a1;
			checkType(l,2,out a1);
			self.OnTinyCheckEndDownload(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OnTouched(IntPtr l) {
		try {
			// OnTouched takes no argument beyond self, so only index 1 is used and nothing is
			// pushed back.
			TitleManager self=(TitleManager)checkSelf(l);
			self.OnTouched();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OnCommand(IntPtr l) {
		try {
			// The command string comes from index 2, after self.
			TitleManager self=(TitleManager)checkSelf(l);
			System.String a1;
			checkType(l,2,out a1);
			self.OnCommand(a1);
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GotoHome(IntPtr l) {
		try {
			TitleManager self=(TitleManager)checkSelf(l);
			self.GotoHome();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GotoTutorial(IntPtr l) {
		try {
			TitleManager self=(TitleManager)checkSelf(l);
			self.GotoTutorial();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GotoGame(IntPtr l) {
		try {
			TitleManager self=(TitleManager)checkSelf(l);
			self.GotoGame();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GotoHomeWithDelete(IntPtr l) {
		try {
			TitleManager self=(TitleManager)checkSelf(l);
			self.GotoHomeWithDelete();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OnSettingClick(IntPtr l) {
		try {
			TitleManager self=(TitleManager)checkSelf(l);
			self.OnSettingClick();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int OnBackClick(IntPtr l) {
		try {
			TitleManager self=(TitleManager)checkSelf(l);
			self.OnBackClick();
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int GetInstance_s(IntPtr l) {
		try {
			TitleManager o;
			o=TitleManager.GetInstance();
			pushValue(l,o);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_optionButton(IntPtr l) {
		try {
			TitleManager self=(TitleManager)checkSelf(l);
			pushValue(l,self.optionButton);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_optionButton(IntPtr l) {
		try {
			TitleManager self=(TitleManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.optionButton=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_backButton(IntPtr l) {
		try {
			TitleManager self=(TitleManager)checkSelf(l);
			pushValue(l,self.backButton);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_backButton(IntPtr l) {
		try {
			TitleManager self=(TitleManager)checkSelf(l);
			UIButton v;
			checkType(l,2,out v);
			self.backButton=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_windowTitle(IntPtr l) {
		try {
			TitleManager self=(TitleManager)checkSelf(l);
			pushValue(l,self.windowTitle);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_windowTitle(IntPtr l) {
		try {
			TitleManager self=(TitleManager)checkSelf(l);
			UILabel v;
			checkType(l,2,out v);
			self.windowTitle=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_windowRoot(IntPtr l) {
		try {
			TitleManager self=(TitleManager)checkSelf(l);
			pushValue(l,self.windowRoot);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_windowRoot(IntPtr l) {
		try {
			TitleManager self=(TitleManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.windowRoot=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_nowLoading(IntPtr l) {
		try {
			TitleManager self=(TitleManager)checkSelf(l);
			pushValue(l,self.nowLoading);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_nowLoading(IntPtr l) {
		try {
			TitleManager self=(TitleManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.nowLoading=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_autoloadObject(IntPtr l) {
		try {
			TitleManager self=(TitleManager)checkSelf(l);
			pushValue(l,self.autoloadObject);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_autoloadObject(IntPtr l) {
		try {
			TitleManager self=(TitleManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.autoloadObject=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_dialogConfirm(IntPtr l) {
		try {
			TitleManager self=(TitleManager)checkSelf(l);
			pushValue(l,self.dialogConfirm);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_dialogConfirm(IntPtr l) {
		try {
			TitleManager self=(TitleManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.dialogConfirm=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_dialogKiyaku(IntPtr l) {
		try {
			TitleManager self=(TitleManager)checkSelf(l);
			pushValue(l,self.dialogKiyaku);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_dialogKiyaku(IntPtr l) {
		try {
			TitleManager self=(TitleManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.dialogKiyaku=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_dialogKiyakuAppPass(IntPtr l) {
		try {
			TitleManager self=(TitleManager)checkSelf(l);
			pushValue(l,self.dialogKiyakuAppPass);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_dialogKiyakuAppPass(IntPtr l) {
		try {
			TitleManager self=(TitleManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.dialogKiyakuAppPass=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_loadingFadeOut(IntPtr l) {
		try {
			TitleManager self=(TitleManager)checkSelf(l);
			pushValue(l,self.loadingFadeOut);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_loadingFadeOut(IntPtr l) {
		try {
			TitleManager self=(TitleManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.loadingFadeOut=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_rootObject(IntPtr l) {
		try {
			TitleManager self=(TitleManager)checkSelf(l);
			pushValue(l,self.rootObject);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int set_rootObject(IntPtr l) {
		try {
			TitleManager self=(TitleManager)checkSelf(l);
			UnityEngine.GameObject v;
			checkType(l,2,out v);
			self.rootObject=v;
			return 0;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_Instance(IntPtr l) {
		try {
			pushValue(l,TitleManager.Instance);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_IsGotoHome(IntPtr l) {
		try {
			TitleManager self=(TitleManager)checkSelf(l);
			pushValue(l,self.IsGotoHome);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_IsGotoGame(IntPtr l) {
		try {
			TitleManager self=(TitleManager)checkSelf(l);
			pushValue(l,self.IsGotoGame);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_IsBindReady(IntPtr l) {
		try {
			TitleManager self=(TitleManager)checkSelf(l);
			pushValue(l,self.IsBindReady);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static public int get_IsPlayReady(IntPtr l) {
		try {
			TitleManager self=(TitleManager)checkSelf(l);
			pushValue(l,self.IsPlayReady);
			return 1;
		}
		catch(Exception e) {
			LuaDLL.luaL_error(l, e.ToString());
			return 0;
		}
	}

	static public void reg(IntPtr l) {
		// Methods are registered first, then named members with a getter, an optional setter, and
		// a flag. The flag is true for every member whose accessors call checkSelf, and false only
		// for Instance, whose getter does not.
		getTypeTable(l,"TitleManager");
		addMember(l,OnTinyCheckEndDownload);
		addMember(l,OnTouched);
		addMember(l,OnCommand);
		addMember(l,GotoHome);
		addMember(l,GotoTutorial);
		addMember(l,GotoGame);
		addMember(l,GotoHomeWithDelete);
		addMember(l,OnSettingClick);
		addMember(l,OnBackClick);
		addMember(l,GetInstance_s);
		addMember(l,"optionButton",get_optionButton,set_optionButton,true);
		addMember(l,"backButton",get_backButton,set_backButton,true);
		addMember(l,"windowTitle",get_windowTitle,set_windowTitle,true);
		addMember(l,"windowRoot",get_windowRoot,set_windowRoot,true);
		addMember(l,"nowLoading",get_nowLoading,set_nowLoading,true);
		addMember(l,"autoloadObject",get_autoloadObject,set_autoloadObject,true);
		addMember(l,"dialogConfirm",get_dialogConfirm,set_dialogConfirm,true);
		addMember(l,"dialogKiyaku",get_dialogKiyaku,set_dialogKiyaku,true);
		addMember(l,"dialogKiyakuAppPass",get_dialogKiyakuAppPass,set_dialogKiyakuAppPass,true);
		addMember(l,"loadingFadeOut",get_loadingFadeOut,set_loadingFadeOut,true);
		addMember(l,"rootObject",get_rootObject,set_rootObject,true);
		addMember(l,"Instance",get_Instance,null,false);
		addMember(l,"IsGotoHome",get_IsGotoHome,null,true);
		addMember(l,"IsGotoGame",get_IsGotoGame,null,true);
		addMember(l,"IsBindReady",get_IsBindReady,null,true);
		addMember(l,"IsPlayReady",get_IsPlayReady,null,true);
		// The table for TitleManager is finished with MonoBehaviour named as its base type.
		createTypeMetatable(l,null, typeof(TitleManager),typeof(UnityEngine.MonoBehaviour));
	}
}
