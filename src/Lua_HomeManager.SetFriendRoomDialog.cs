public partial class Lua_HomeManager : SLua.LuaObject
{
    [LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
    public static int set_friendRoomDialog(nint l)
    {
        HomeManager self;
        UnityEngine.GameObject arg0;
        int result;
        try
        {

            // Stack slot 1 holds the HomeManager instance and slot 2 holds the new GameObject
            // value for the assignment.
            self = (HomeManager)SLua.LuaObject.checkSelf(l);
            SLua.LuaObject.checkType<UnityEngine.GameObject>(l, 2, out arg0);
            self.friendRoomDialog = arg0;
            // Zero tells Lua that the setter pushed no return values.
            result = 0;
        }
        catch (System.Exception e)
        {
            // Any exception is passed back to the Lua caller as a Lua error with its text.
            LuaInterface.LuaDLL.luaL_error(l, e.ToString());
            result = 0;
        }
        return result;
    }
}
