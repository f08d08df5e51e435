/*
 * Debug scene that runs one Lua function from an inspector-assigned file. With network use turned
 * off, it binds the game data, waits for the rest bind, loads all.lua into ScriptMachine, runs the
 * file's text, and calls funcName if it is defined.
 */
using UnityEngine;

/// <summary>
/// 妖精テキスト
/// </summary>
public class TestFairyDialog : MonoBehaviour
{
    /// <summary>
    /// 妖精ダイアログ
    /// </summary>
    public FairyDialogManager dialogFairy;

    /// <summary>
    /// 設定
    /// </summary>
    [Space(10), Header("設定")]
    public TextAsset luaFile;
    /// <summary>
    /// Name of the Lua function to call; if neither the executed text nor all.lua defines it, Start
    /// logs the name and stops.
    /// </summary>
    public string funcName;

    /// <summary>
    /// 開始時
    /// </summary>
    System.Collections.IEnumerator Start ()
    {
        // Server要求を許可しない
        WebApiManager.IsUseNetwork = false;

        Configure.Parse(string.Empty);

        if (!Managers.BindForResources())
        { // データ作成
            Debug.Log("データエラー");
            yield break;
        }
        bool IsStartBind = false;
        Managers.Instance.BindForRestAsync(() =>
        {
            IsStartBind = true;
        });
        while(IsStartBind == false)
        {
            yield return 0;
        }

        ScriptMachine.SceneType = "Debug";
        // LuaファイルLoad
        ScriptMachine.Instance.LoadFile("all.lua");

        // 指定ファイルをLuaVMで実行
        var luaText = this.luaFile.text;
        // Runs after all.lua and before the function check, so the file's text can define
        // funcName; "temp buffer" is the name given to this chunk.
        ScriptMachine.Instance.DoExecute(luaText, "temp buffer");

        // Luaの指定関数があるかチェック
        if (!ScriptMachine.Instance.HasFunction(this.funcName))
        {
            Debug.Log("Not Found Function:" + this.funcName);
            yield break;
        }

        // Funcを実行
        ScriptMachine.Instance.Execute(this.funcName);
    }
}
