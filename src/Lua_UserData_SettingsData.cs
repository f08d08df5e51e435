/*
 * Exposes the fields of UserData.SettingsData to Lua scripts through SLua, so scripts can create
 * the object and read or write each setting by name. Each field has one getter and one setter;
 * both read the target object from Lua stack slot 1, and setters read the new value from slot 2.
 * Each wrapper catches any C# exception and turns it into a Lua error, so failures never cross the
 * native boundary as .NET exceptions. reg must run on a Lua state before scripts touch these
 * members: it fills the type table with every getter/setter pair and then seals it with the
 * constructor.
 */
using System;
using SLua;
using LuaInterface;

/// <summary>
/// Holds only static Lua callbacks plus the registration routine; no instance state is kept, so one
/// set of functions serves every Lua state that reg is called on.
/// </summary>
public class Lua_UserData_SettingsData : LuaObject {
    /// <summary>
    /// The instance constructor does nothing; callers use the static members only.
    /// </summary>
    public Lua_UserData_SettingsData() {}

    /// <summary>
    /// The attribute lets native Lua code call this static method under ahead-of-time compilation,
    /// where a managed delegate can't be marshalled to native code without it; every callback below
    /// carries it for the same reason.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int constructor(IntPtr l) {
        try {
            // Takes no Lua arguments; any values passed from Lua are ignored and the object starts
            // with its default field values.
            UserData.SettingsData o = new UserData.SettingsData();
            // pushValue places the new object on the Lua stack as userdata tied to the metatable
            // built in reg, so scripts can index its members right away.
            pushValue(l,o);
            // The return value is the count of results left on the Lua stack: one, the new object.
            return 1;
        }
        catch(Exception e) {
            // Raising a Lua error with the exception's full text, stack trace included, lets the
            // script see what went wrong instead of the process failing inside a native callback.
            LuaDLL.luaL_error(l,e.ToString());
            // This return only gives the catch path a value; the Lua error raised above is what
            // the caller actually sees.
            return 0;
        }
    }
    /// <summary>
    /// Getter pattern shared by all twenty fields: fetch the object, push one field, report one
    /// result.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_ServerVersion(IntPtr l){
        try {
            // Slot 1 holds the object the member was accessed on; if it is some other type, the
            // cast throws and the catch turns it into a Lua error.
            UserData.SettingsData self=(UserData.SettingsData)checkSelf(l);
            // The field is read at call time, so a script always sees the current value, including
            // changes made from C# after the object reached Lua.
            pushValue(l,self.ServerVersion);
            // Exactly one value was pushed, so the getter reports one result.
            return 1;
        }
        catch(Exception e){
            LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// Setter pattern shared by all twenty fields: fetch the object, read slot 2, assign, and
    /// return no results.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_ServerVersion(IntPtr l){
        try {
            UserData.SettingsData self=(UserData.SettingsData)checkSelf(l);
            // The local's type sets how checkType reads slot 2; for this field it is a string.
            string v;
            // Slot 2 is the value on the right of the assignment in Lua; slot 1 is the object
            // itself.
            checkType(l,2,out v);
            // Assignment comes after the read, so a failed read in checkType leaves the field
            // holding its old value.
            self.ServerVersion=v;
            // A setter leaves nothing on the Lua stack, so it reports zero results.
            return 0;
        }
        catch(Exception e){
            LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_DownloadUrl(IntPtr l){
        try {
            UserData.SettingsData self=(UserData.SettingsData)checkSelf(l);
            pushValue(l,self.DownloadUrl);
            return 1;
        }
        catch(Exception e){
            LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_DownloadUrl(IntPtr l){
        try {
            UserData.SettingsData self=(UserData.SettingsData)checkSelf(l);
            string v;
            checkType(l,2,out v);
            self.DownloadUrl=v;
            return 0;
        }
        catch(Exception e){
            LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// MaxAreaNo is read and pushed as whatever type the field holds; its setter below accepts a
    /// string, so a Lua number passed to it is read as text.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_MaxAreaNo(IntPtr l){
        try {
            UserData.SettingsData self=(UserData.SettingsData)checkSelf(l);
            pushValue(l,self.MaxAreaNo);
            return 1;
        }
        catch(Exception e){
            LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_MaxAreaNo(IntPtr l){
        try {
            UserData.SettingsData self=(UserData.SettingsData)checkSelf(l);
            // Read as a string even though the name suggests a number; scripts must pass a value
            // that checkType accepts as a string.
            string v;
            checkType(l,2,out v);
            self.MaxAreaNo=v;
            return 0;
        }
        catch(Exception e){
            LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_InviteReward(IntPtr l){
        try {
            UserData.SettingsData self=(UserData.SettingsData)checkSelf(l);
            pushValue(l,self.InviteReward);
            return 1;
        }
        catch(Exception e){
            LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_InviteReward(IntPtr l){
        try {
            UserData.SettingsData self=(UserData.SettingsData)checkSelf(l);
            string v;
            checkType(l,2,out v);
            self.InviteReward=v;
            return 0;
        }
        catch(Exception e){
            LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// KeepoutAt's setter takes a string rather than a System.DateTime, unlike the four Merge
    /// timestamps further down.
    /// </summary>
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_KeepoutAt(IntPtr l){
        try {
            UserData.SettingsData self=(UserData.SettingsData)checkSelf(l);
            pushValue(l,self.KeepoutAt);
            return 1;
        }
        catch(Exception e){
            LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_KeepoutAt(IntPtr l){
        try {
            UserData.SettingsData self=(UserData.SettingsData)checkSelf(l);
            // A string, so any time format in KeepoutAt is whatever the script writes; no parsing
            // happens here.
            string v;
            checkType(l,2,out v);
            self.KeepoutAt=v;
            return 0;
        }
        catch(Exception e){
            LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_KeepoutMessage(IntPtr l){
        try {
            UserData.SettingsData self=(UserData.SettingsData)checkSelf(l);
            pushValue(l,self.KeepoutMessage);
            return 1;
        }
        catch(Exception e){
            LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_KeepoutMessage(IntPtr l){
        try {
            UserData.SettingsData self=(UserData.SettingsData)checkSelf(l);
            string v;
            checkType(l,2,out v);
            self.KeepoutMessage=v;
            return 0;
        }
        catch(Exception e){
            LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_Maintenance(IntPtr l){
        try {
            UserData.SettingsData self=(UserData.SettingsData)checkSelf(l);
            pushValue(l,self.Maintenance);
            return 1;
        }
        catch(Exception e){
            LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_Maintenance(IntPtr l){
        try {
            UserData.SettingsData self=(UserData.SettingsData)checkSelf(l);
            // Maintenance is stored from a string, not a bool; a Lua true or false passed here
            // goes through checkType as a string read.
            string v;
            checkType(l,2,out v);
            self.Maintenance=v;
            return 0;
        }
        catch(Exception e){
            LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_MaintenanceMessage(IntPtr l){
        try {
            UserData.SettingsData self=(UserData.SettingsData)checkSelf(l);
            pushValue(l,self.MaintenanceMessage);
            return 1;
        }
        catch(Exception e){
            LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_MaintenanceMessage(IntPtr l){
        try {
            UserData.SettingsData self=(UserData.SettingsData)checkSelf(l);
            string v;
            checkType(l,2,out v);
            self.MaintenanceMessage=v;
            return 0;
        }
        catch(Exception e){
            LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_RequireAndroidVersion(IntPtr l){
        try {
            UserData.SettingsData self=(UserData.SettingsData)checkSelf(l);
            pushValue(l,self.RequireAndroidVersion);
            return 1;
        }
        catch(Exception e){
            LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_RequireAndroidVersion(IntPtr l){
        try {
            UserData.SettingsData self=(UserData.SettingsData)checkSelf(l);
            string v;
            checkType(l,2,out v);
            self.RequireAndroidVersion=v;
            return 0;
        }
        catch(Exception e){
            LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_RequireIosVersion(IntPtr l){
        try {
            UserData.SettingsData self=(UserData.SettingsData)checkSelf(l);
            pushValue(l,self.RequireIosVersion);
            return 1;
        }
        catch(Exception e){
            LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_RequireIosVersion(IntPtr l){
        try {
            UserData.SettingsData self=(UserData.SettingsData)checkSelf(l);
            string v;
            checkType(l,2,out v);
            self.RequireIosVersion=v;
            return 0;
        }
        catch(Exception e){
            LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_RequireSmartPassVersion(IntPtr l){
        try {
            UserData.SettingsData self=(UserData.SettingsData)checkSelf(l);
            pushValue(l,self.RequireSmartPassVersion);
            return 1;
        }
        catch(Exception e){
            LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_RequireSmartPassVersion(IntPtr l){
        try {
            UserData.SettingsData self=(UserData.SettingsData)checkSelf(l);
            string v;
            checkType(l,2,out v);
            self.RequireSmartPassVersion=v;
            return 0;
        }
        catch(Exception e){
            LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_RequireAppPassVersion(IntPtr l){
        try {
            UserData.SettingsData self=(UserData.SettingsData)checkSelf(l);
            pushValue(l,self.RequireAppPassVersion);
            return 1;
        }
        catch(Exception e){
            LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_RequireAppPassVersion(IntPtr l){
        try {
            UserData.SettingsData self=(UserData.SettingsData)checkSelf(l);
            string v;
            checkType(l,2,out v);
            self.RequireAppPassVersion=v;
            return 0;
        }
        catch(Exception e){
            LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_MergeBonusEnabledAt(IntPtr l){
        try {
            UserData.SettingsData self=(UserData.SettingsData)checkSelf(l);
            pushValue(l,self.MergeBonusEnabledAt);
            return 1;
        }
        catch(Exception e){
            LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_MergeBonusEnabledAt(IntPtr l){
        try {
            UserData.SettingsData self=(UserData.SettingsData)checkSelf(l);
            // The first of four members whose setter reads a System.DateTime; a Lua value that
            // can't be read as one fails in checkType and the field keeps its prior value.
            System.DateTime v;
            checkType(l,2,out v);
            self.MergeBonusEnabledAt=v;
            return 0;
        }
        catch(Exception e){
            LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_MergeBonusDisabledAt(IntPtr l){
        try {
            UserData.SettingsData self=(UserData.SettingsData)checkSelf(l);
            // Pushes MergeBonusDisabledAt as a whole value; no comparison against
            // MergeBonusEnabledAt or the current time is made here.
            pushValue(l,self.MergeBonusDisabledAt);
            return 1;
        }
        catch(Exception e){
            LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_MergeBonusDisabledAt(IntPtr l){
        try {
            UserData.SettingsData self=(UserData.SettingsData)checkSelf(l);
            System.DateTime v;
            checkType(l,2,out v);
            self.MergeBonusDisabledAt=v;
            return 0;
        }
        catch(Exception e){
            LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_MergeSkillBonusEnabledAt(IntPtr l){
        try {
            UserData.SettingsData self=(UserData.SettingsData)checkSelf(l);
            pushValue(l,self.MergeSkillBonusEnabledAt);
            return 1;
        }
        catch(Exception e){
            LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_MergeSkillBonusEnabledAt(IntPtr l){
        try {
            UserData.SettingsData self=(UserData.SettingsData)checkSelf(l);
            // Same System.DateTime read as the merge bonus members above, applied to the skill
            // bonus start.
            System.DateTime v;
            checkType(l,2,out v);
            self.MergeSkillBonusEnabledAt=v;
            return 0;
        }
        catch(Exception e){
            LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_MergeSkillBonusDisabledAt(IntPtr l){
        try {
            UserData.SettingsData self=(UserData.SettingsData)checkSelf(l);
            pushValue(l,self.MergeSkillBonusDisabledAt);
            return 1;
        }
        catch(Exception e){
            LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_MergeSkillBonusDisabledAt(IntPtr l){
        try {
            UserData.SettingsData self=(UserData.SettingsData)checkSelf(l);
            // System.DateTime read for the skill bonus end; no check that it follows
            // MergeSkillBonusEnabledAt.
            System.DateTime v;
            checkType(l,2,out v);
            self.MergeSkillBonusDisabledAt=v;
            return 0;
        }
        catch(Exception e){
            LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_MergePlusCost(IntPtr l){
        try {
            UserData.SettingsData self=(UserData.SettingsData)checkSelf(l);
            pushValue(l,self.MergePlusCost);
            return 1;
        }
        catch(Exception e){
            LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_MergePlusCost(IntPtr l){
        try {
            UserData.SettingsData self=(UserData.SettingsData)checkSelf(l);
            // MergePlusCost is read as an int; no range or sign check is applied here, so zero or
            // a negative number is stored as given.
            int v;
            checkType(l,2,out v);
            self.MergePlusCost=v;
            return 0;
        }
        catch(Exception e){
            LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_LobiDisabled(IntPtr l){
        try {
            UserData.SettingsData self=(UserData.SettingsData)checkSelf(l);
            pushValue(l,self.LobiDisabled);
            return 1;
        }
        catch(Exception e){
            LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_LobiDisabled(IntPtr l){
        try {
            UserData.SettingsData self=(UserData.SettingsData)checkSelf(l);
            // LobiDisabled takes a string, not a bool, unlike IosDrafanCodeDisabled below; scripts
            // must pass the form this setter reads.
            string v;
            checkType(l,2,out v);
            self.LobiDisabled=v;
            return 0;
        }
        catch(Exception e){
            LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_SmartBeatLevelLimit(IntPtr l){
        try {
            UserData.SettingsData self=(UserData.SettingsData)checkSelf(l);
            pushValue(l,self.SmartBeatLevelLimit);
            return 1;
        }
        catch(Exception e){
            LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_SmartBeatLevelLimit(IntPtr l){
        try {
            UserData.SettingsData self=(UserData.SettingsData)checkSelf(l);
            // SmartBeatLevelLimit is read as an int and stored without bounds checks.
            int v;
            checkType(l,2,out v);
            self.SmartBeatLevelLimit=v;
            return 0;
        }
        catch(Exception e){
            LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int get_IosDrafanCodeDisabled(IntPtr l){
        try {
            UserData.SettingsData self=(UserData.SettingsData)checkSelf(l);
            pushValue(l,self.IosDrafanCodeDisabled);
            return 1;
        }
        catch(Exception e){
            LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }
    [MonoPInvokeCallback(typeof(LuaCSFunction))]
    public static int set_IosDrafanCodeDisabled(IntPtr l){
        try {
            UserData.SettingsData self=(UserData.SettingsData)checkSelf(l);
            // The only setter here that reads a bool, so IosDrafanCodeDisabled is the one flag
            // that Lua can set with true or false directly.
            bool v;
            checkType(l,2,out v);
            self.IosDrafanCodeDisabled=v;
            return 0;
        }
        catch(Exception e){
            LuaDLL.luaL_error(l,e.ToString());
            return 0;
        }
    }
    /// <summary>
    /// Registers the type on one Lua state; calling it again on the same state re-adds the same
    /// members under the same type name.
    /// </summary>
    public static void reg(IntPtr l) {
        // Opens the type table under the name "UserData.SettingsData"; the addMember calls below
        // write into it, so this must come first.
        getTypeTable(l,"UserData.SettingsData");
        // Each addMember binds a Lua field name to its getter and setter; the final true marks it
        // as an instance member, reached through an object rather than through the type.
        addMember(l,"ServerVersion",get_ServerVersion,set_ServerVersion,true);
        addMember(l,"DownloadUrl",get_DownloadUrl,set_DownloadUrl,true);
        addMember(l,"MaxAreaNo",get_MaxAreaNo,set_MaxAreaNo,true);
        addMember(l,"InviteReward",get_InviteReward,set_InviteReward,true);
        addMember(l,"KeepoutAt",get_KeepoutAt,set_KeepoutAt,true);
        addMember(l,"KeepoutMessage",get_KeepoutMessage,set_KeepoutMessage,true);
        addMember(l,"Maintenance",get_Maintenance,set_Maintenance,true);
        addMember(l,"MaintenanceMessage",get_MaintenanceMessage,set_MaintenanceMessage,true);
        addMember(l,"RequireAndroidVersion",get_RequireAndroidVersion,set_RequireAndroidVersion,true);
        addMember(l,"RequireIosVersion",get_RequireIosVersion,set_RequireIosVersion,true);
        addMember(l,"RequireSmartPassVersion",get_RequireSmartPassVersion,set_RequireSmartPassVersion,true);
        addMember(l,"RequireAppPassVersion",get_RequireAppPassVersion,set_RequireAppPassVersion,true);
        addMember(l,"MergeBonusEnabledAt",get_MergeBonusEnabledAt,set_MergeBonusEnabledAt,true);
        addMember(l,"MergeBonusDisabledAt",get_MergeBonusDisabledAt,set_MergeBonusDisabledAt,true);
        addMember(l,"MergeSkillBonusEnabledAt",get_MergeSkillBonusEnabledAt,set_MergeSkillBonusEnabledAt,true);
        addMember(l,"MergeSkillBonusDisabledAt",get_MergeSkillBonusDisabledAt,set_MergeSkillBonusDisabledAt,true);
        addMember(l,"MergePlusCost",get_MergePlusCost,set_MergePlusCost,true);
        addMember(l,"LobiDisabled",get_LobiDisabled,set_LobiDisabled,true);
        addMember(l,"SmartBeatLevelLimit",get_SmartBeatLevelLimit,set_SmartBeatLevelLimit,true);
        // The name strings are what scripts use, so renaming a C# field needs a matching change
        // here and in the getter and setter that touch it.
        addMember(l,"IosDrafanCodeDisabled",get_IosDrafanCodeDisabled,set_IosDrafanCodeDisabled,true);
        // Closes the type table, attaching constructor as the factory and linking the table to
        // typeof(UserData.SettingsData); members added after this call would not be part of the
        // registration.
        createTypeMetatable(l,constructor, typeof(UserData.SettingsData));
    }
}
