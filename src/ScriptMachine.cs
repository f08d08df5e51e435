using UnityEngine;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using UniRx;

using SLua;
using Newtonsoft.Json.Linq;

[CustomLuaClass]
public class ScriptMachine : MonoBehaviour
{
  // 実体
  private static ScriptMachine instance;
  // Luaインタプリタ
  private LuaSvr lua;
  private static GameObject ScreenBarrier;
  public static bool IsScreenLock = false;

  public static ScriptMachine Instance
  {
    get { return instance; }
  }

  public static ScriptMachine GetInstance()
  {
    return instance;
  }

  public bool IsUpdateReady { get; private set; }

  public void StopUpdate()
  {
    IsUpdateReady = false;
  }
  #region 初期化処理

  void Awake()
  {
    if (instance != null)
    {
      Destroy(this.gameObject);
      return;
    }

    instance = this;
    DontDestroyOnLoad(this.gameObject);

    IsUpdateReady = false;
    IsScreenLock = false;
    
    Initialize();
  }

  public LuaState luaState
  {
	  get{ return lua.luaState; }
  }

  private void Initialize()
  {
    Debug.Log("LuaSvr");
    lua = new LuaSvr();
  }
  #endregion

  #region 文字列実行
  /// <summary>
  /// ファイルからスクリプトを実行する (ファイル末尾.luaは外します)
  /// </summary>
  /// <param name="filename">ファイルパス(システム基準)</param>
  /// <param name="ignoreError">ファイルが見つからない時にErrorとしないかどうか</param>
  public void LoadFile(String filename, bool ignoreError = false)
  {
    String script = FileManager.LuaLoader.LoadFile(filename, ignoreError);

    // ファイルが見つからなかったらから文字が返ってくるので何もしない。
    if (script == String.Empty)
    {
      return;
    }

    this.DoExecute(script, filename);
  }

  /// <summary>
  /// 引数から読み取ったスクリプトを実行する
  /// </summary>
  /// <param name="script"></param>
  public void DoExecute(String script, String filename = "temp buffer")
  {
    try
    {
      byte[] bytes = Encoding.UTF8.GetBytes(script);
      object result;
      this.luaState.doBuffer(bytes, filename, out result);
    }
    catch (Exception e)
    {
      if (Configure.GetBool("Dev", false))
      {
        Debug.LogWarning("cannot load file filename");
        Debug.LogException(e);
      }
    }
  }
  #endregion

  #region 関数
  public bool HasFunction(string funcName)
  {
    bool result;
    try
    {
      result = luaState.getFunction(funcName) != null;

    }
    catch
    {
      result = false;
    }
    return result;
  }

  // LuaFunctionでエラーが起こった時にはスタック関係でアプリが落ちる。(SLua側で他に原因があるか調査中)
  // しかpcallでくくって実行すると問題ないことが判明
  // ひとまず示しのつくレベルにはなったので追加get関係を呼ぶしくみも必要に応じて用意
  public object ExecuteSafe(string funcName, params object[] param)
  {
    if (IsUpdateReady && HasFunction(funcName))
    {
      return instance.Execute(funcName, param);
    }
    return new object();
  }

  public object Execute(string funcName)
  {
    LuaFunction func = this.luaState.getFunction(funcName);
    // リフレクション(モノによる速度低下)避けるため引数取らないバージョンも設置
    object result;
    try
    {
      result = func.call();
    }
    catch
    {
      if (WebApiManager.Instance)
      {
        WebApiManager.Instance.SendLog("func call error:" + funcName + " ", null);
      }
      result = null;
    }
    return result;
  }

  public object Execute(string funcName, params object[] parameters)
  {
    LuaFunction func = this.luaState.getFunction(funcName);
    // スクリプト側でエラーおこすとスタック処理関係でアプリケーションが落ちてしまう
    object result;
    try
    {
      result = func.call(parameters);
    }
    catch
    {
      if (WebApiManager.Instance)
      {
        WebApiManager.Instance.SendLog("func call error:" + funcName + " ", null);
      }
      result = null;
    }
    return result;
  }

  #endregion

  [CustomLuaClass]
  public class Subscriber
  {
    public bool Finished = false;
    public object Result;
    public Subscriber(UniRx.IObservable<object> observable)
    {
      observable.Subscribe((r) => 
        { 
          Finished = true;
          Result = r;
        });
    }
  }

  // IObservable<Unit>をIObservable<object>に変換する luaからはUnit見えないので
  public static UniRx.IObservable<object> ConvertObservableUnitToObject(UniRx.IObservable<Unit> observable)
  {
    return observable.Cast<Unit, object>();
  }

  #region コルーチン参照

  /// <summary>
  /// 指定されたファンクションを引数付きでコールし、終了を待つルーチン
  /// </summary>
  /// <param name="func"></param>
  /// <returns></returns>
  public IEnumerator ExecuteInCoroutine(LuaFunction func, object[] args, Action onFinished = null)
  {
    LuaFunction createThread = lua.luaState.getFunction("CoroutineWrapper.Create");
    object co = createThread.call(func, args);

    while (co != null)
    {
      LuaFunction status = lua.luaState.getFunction("CoroutineWrapper.Status");
      LuaFunction resume = lua.luaState.getFunction("CoroutineWrapper.Resume");

      object ret = status.call(co);

      if ((string)ret == "suspended")
      {
        resume.call(co);
        yield return null;
      }
      else
      {
        co = null;
      }
    }

    // 終了処理

    if (onFinished != null)
    {
      onFinished();
    }
  }

  /// <summary>
  /// スレッドで起動する
  /// </summary>
  /// <param name="onFinished">終了時のコールバック</param>
  public void ExecuteThread(LuaFunction func, object[] args = null, Action onFinished = null)
  {
    Instance.StartCoroutine(ExecuteInCoroutine(func, args, onFinished));
  }
  public void ExecuteThread(string func, object[] args = null, Action onFinished = null)
  {
    if (HasFunction(func))
    {
      ExecuteThread(luaState.getFunction(func), args, onFinished);
    }
    else
    if (onFinished != null)
    {
      onFinished();
    }
  }


  /// <summary>
  /// ほんとはLua側でjsonの読み込みまでやりたいがjsonで遅延があるので
  /// でもロジックとしてはなさそうなので一応置いとく
  /// とりあえずヌルリファレンスの対処したよ。整理は暇なときに。
  /// </summary>
  /// <param name="token"></param>
  /// <param name="path"></param>
  /// <returns></returns>
  public static object JsonSelect(JToken token, string path)
  {
    JToken r = token.SelectToken(path);
    if (r == null)
    {
      return null;
    }

    switch (r.Type)
    {
      case JTokenType.None:
      case JTokenType.Null:
        return null;
      case JTokenType.Integer:
        return (int)r;
      case JTokenType.Float:
        return (float)r;
      case JTokenType.String:
        return (string)r;
      case JTokenType.Boolean:
        return (bool)r;
      case JTokenType.Object:
        return r;
    }

    return null;
  }
  
  public static object JsonFromString(String json)
  {
    return JToken.Parse(json);
  }

  public static void ExecuteThreadFromLua(String func)
  {
    Instance.ExecuteThread(instance.luaState.getFunction(func));
  }

  public void ExecuteThreadWithString(String code, Action onFinished = null)
  {
    instance.luaState.doString("function ExecuteStringThread()\n" + code + "\nend");
    ExecuteThread(luaState.getFunction("ExecuteStringThread"), null, onFinished);
  }

  public static UniRx.IObservable<object> ExecuteThreadWithFunctionName(String funcName, params object[] param)
  {
    LuaFunction func = instance.luaState.getFunction(funcName);
    if (func != null)
    {
      return ExecuteThreadWithFunction(func, param);
    }
    return Observable.Return(value: (object)null);
  }

  /// <summary>
  /// スレッドで起動する
  /// </summary>
  /// <param name="onFinished">終了時のコールバック</param>
  public static UniRx.IObservable<object> ExecuteThreadWithFunction(LuaFunction func, params object[] param)
  {
    return Observable.Create<object>((ob) =>
      {
        instance.ExecuteThread(func, param, () =>
        {
          ob.OnNext(null);
          ob.OnCompleted();
        });
        return Disposable.Empty;
      });
  }

  public static void ExecuteThreadWithFuncionFromLua(LuaFunction func)
  {
    ExecuteThreadWithFunction(func).Subscribe();
  }


  /// <summary>
  /// ゲームタイムが指定された秒を超えるまで待つ
  /// </summary>
  /// <param name="sec"></param>
  /// <returns></returns>
  public static UniRx.IObservable<object> WaitForSecondL(float sec)
  {
    return Observable.Return(value: (object)null).Delay(TimeSpan.FromSeconds(sec));
  }

  public static bool IsVersionReady(string version){
    try
    {
	    string[] v = version.Trim().Split('.');
	    string[] v2 = Configure.Get("Version", "0").Trim().Split('.');
	    for(int i = 0;(i < v.Length && i < v2.Length);i++)
	    {
	      int t, t2;
	      if(!int.TryParse(v[i], out t) || !int.TryParse(v2[i], out t2))
	      {
	        return true;
	      }
	      if(t > t2)
	      {
		return true;
	      }
	      else if(t < t2)
	      {
		return false;
	      }
      }
      return true;
    }
    catch{
    }
    return false;
  }

  /// <summary>
  /// ほんとはスクリプトで他のモジュールを読み込むのは
  /// reqire()関数使えればいいんだけど、けっこうややこしそうだ
  /// </summary>
  /// <param name="filename"></param>
  public static void Require(String filename)
  {
    ScriptMachine.instance.LoadFile(filename);
  }

  public static void RequireIfExist(String filename)
  {
    ScriptMachine.instance.LoadFile(filename, true);
  }

  /// <summary>
  /// ゲームのシーンタイプをluaから設定参照できるように
  /// </summary>
  public static String SceneType { get; set; }
  public static String GetSceneType()
  {
    return SceneType;
  }

  public static String GetOs()
  {
    String os = "unknown";

#if UNITY_EDITOR
    os = "Editor";
#elif UNITY_IPHONE
    os = "iphone";
#elif UNITY_ANDROID
    os = "android";
#endif

    return os;
  }

  public static float GetNow()
  {
    return Time.time;
  }

  public static void Puts(object obj)
  {
    Debug.Log(obj);
  }

  #endregion

  #region unity系関数
  public static void LockScreen()
  {
    if (ScreenBarrier == null)
    {
      ScreenBarrier = DfangUtil.CreateObjectFromResource("Common/ScreenBarrier");
    }

    ScreenBarrier.SetActive(true);
    IsScreenLock = true;
  }

  public static void UnlockScreen()
  {
    if (ScreenBarrier != null)
    {
      ScreenBarrier.SetActive(false);
    }
    IsScreenLock = false;
  }

  /// <summary>
  /// メッセージを表示してタップで消す
  /// </summary>
  public static void MessageInGameScene(string[] messages)
  {
    MessageInGameSceneWithOptions(true, messages);
  }

  public static void MessageInGameSceneWithOptions(bool isFade = true, string[] messages = null)
  {
    var fairyDialog = GameManager.instance.fairyDialog;

    RogueLib.COMMAND.Helper.Do(() =>
      {
        fairyDialog.ClearMessage();
        foreach (var message in messages)
        {
          fairyDialog.AddMessage(message);
        }
        fairyDialog.Play(true, true, true, true, false, isFade);

        return 0f;
      });
  }

  /// <summary>
  /// メッセージを表示してタップで消す
  /// </summary>
  public static void MessageInHomeScene(string[] messages)
  {
    var fairyDialog = TutorialController.fairyDialog;
    fairyDialog.ClearMessage();
    foreach (var message in messages)
    {
      fairyDialog.AddMessage(message);
    }
    fairyDialog.Play(true, true, true, true, false, true);
  }

  public static bool MessageFinishedInHomeScene()
  {
    var fairyDialog = TutorialController.fairyDialog;
    return !fairyDialog.gameObject.activeSelf;    
  }

  public static void MessageInTestScene(string[] messages)
  {
    var fairyDialog = MonoSingletonByName<FairyDialogManager>.instance;
    fairyDialog.ClearMessage();
    foreach (var message in messages)
    {
      fairyDialog.AddMessage(message);
    }
    fairyDialog.Play(true, true, true, true, false, true);
  }

  /// <summary>
  /// マップの更新
  /// </summary>
  public static void MapBGRefresh()
  {
    if ( SingletonMonoBehaviour<MapBGManager>.Instance != null )
    {
      SingletonMonoBehaviour<MapBGManager>.Instance.Modification(false);
    }
  }

  /// <summary>
  /// コマンドを実行します。引数はLuaFunction、戻り値はnull以外ならフレーム数として解釈されます
  /// </summary>
  /// <param name="func"></param>
  public static void DoCommand(LuaFunction func)
  {
    RogueLib.COMMAND.Helper.Do(() =>
      {
        var result = func.call();
        var c = result as IConvertible;
        if (c != null)
        {
          return (float)c.ToDouble(null);
        }
        return 0f;
      });
  }

  /// <summary>
  /// 同期的に実行します。引数はLuaFunction、戻り値は無視
  /// </summary>
  /// <param name="func"></param>
  public static void Run(LuaFunction func)
  {
    RogueLib.COMMAND.Helper.Do(() =>
      {

        MonoSingleton<GameManager>.instance.waitFromLuaCoroutine = true;

        // コルーチンにしてオブザーバブルの生成、実行、完了待ち、完了検知
        instance.ExecuteThread(func, null, () =>
          {
            MonoSingleton<GameManager>.instance.waitFromLuaCoroutine = false;
          });

        return 0f;
      });

  }

  /// <summary>
  /// オブジェクトからポータルの子供を探して返す
  /// </summary>
  /// <param name="gObj"></param>
  /// <param name="name"></param>
  /// <returns></returns>
  public static GameObject FindChild(object obj, String name)
  {
    var gObj = obj as GameObject;
    if (gObj == null)
    {
      return null;
    }

    foreach (Transform ch in gObj.transform)
    {
      if (ch.name == name)
      {
        return ch.gameObject;
      }

      foreach (Transform c in ch)
      {
        if (c.name == name)
        {
          return c.gameObject;
        }
      }
    }

    return null;
  }

  /// <summary>
  /// オブジェクトの表示・非表示を切り替える
  /// </summary>
  public static void SetActive(object obj, bool flag)
  {
    var gObj = obj as GameObject;
    if (gObj != null)
    {
      if (flag)
      {
        if (!gObj.activeSelf)
        {
          gObj.SetActive(true);
        }
      }
      else
      {
        if (gObj.activeSelf)
        {
          gObj.SetActive(false);
        }
      }
    }
  }

  /// <summary>
  /// オブジェクトにメッセージを送る
  /// </summary>
  public static void SendCommand(object obj, String name, String param)
  {
    var gObj = obj as GameObject;
    if (gObj != null)
    {
      gObj.SendMessage(name, param);
    }
  }

  public static void PlayBGM(String name)
  {
    SoundManager.PlayBGM(name);
  }

  public static void PlaySE(String name)
  {
    SoundManager.PlaySE(name);
  }

  public static void StopBGM()
  {
    SoundManager.StopBGM();
  }

  public static void UpdateReady()
  {
    instance.IsUpdateReady = true;
  }

  public static void PlayMovie(String fileName, bool isSkip)
  {
    if (MoviePlayerManager.Instance != null && MoviePlayerManager.Instance.isPlay == false)
    {
      MoviePlayerManager.Instance.PlayOneShot(fileName, isSkip);
    }
  }
  #endregion

  /// <summary>
  /// ゲームの共通ロジックを利用したランダムメソッド (整数指定用:最小値は0)
  /// 乱数の設定方法（標準的にはシードを設定しない）で、RogueDataManager.Random.RangeInt(min,max); を使ってください。
  /// 単体で乱数を使う場合は RogueDataManager.Random.Random.RangeInt(min,max); で乱数が使えます。
  /// </summary>
  /// <returns>0からmaxまでの乱数</returns>
  public static int Rand(int max)
  {
    return RogueLib.RogueDataManager.Random.RangeInt(0, max);
  }

}
