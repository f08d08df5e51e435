/*
 * Persistent manager that checks for resource downloads, binds downloaded data into the game's
 * data managers, and holds a name-to-object cache shared across scenes. The download checks clear
 * the private bind flags whenever bytes remain to download, so the next bind reloads data.
 * BindForRestAsync runs five data managers' async binds one after another, each started from the
 * previous one's completion callback, and logs per-step timings when the FileManager.BindTimeLog
 * condition is on. Awake keeps a single surviving instance; the static members that read the
 * instance field directly need that Awake to have run.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using FileManager;
using UnityEngine;

public class Managers : MonoBehaviour
{
    private static Managers instance;
    private bool isBindFlag1 = false;       // バインドの進捗１
    private bool isBindFlag2 = false;       // バインドの進捗２
    private bool isAutoLoadFlag = true;     // オートロードフラグ
    private Dictionary<string, object> cacheDict;

    public static Managers Instance
    {
        get
        {
            // Lazy lookup: an access before Awake finds the scene's Managers object, and returns
            // null if there is none.
            if (instance == null)
            {
                instance = (Managers)FindObjectOfType(typeof(Managers));
            }

            return instance;
        }
    }

    public bool IsBindFlag { get; private set; }

    #region "unity関数"
    /// <summary>
    /// 起動前処理
    /// </summary>
    private void Awake()
    {
        // Any second Managers object, such as one in a scene loaded later, destroys itself so the
        // first one and its cache survive.
        if(this != Instance)
        {
            Destroy(gameObject);
            return;
        }

        instance = this;

        DontDestroyOnLoad(gameObject);

        // The cache exists only on the surviving instance, so the static cache methods need Awake
        // to have run first.
        cacheDict = new Dictionary<string, object>();

        IsBindFlag = false;
    }
    #endregion

    #region "public関数"
    /// <summary>
    /// オートロードフラグセット
    /// </summary>
    public static bool AutoLoadFlag
    {
        // Reads the instance field directly rather than the lazy Instance property, so it needs
        // Awake to have run.
        get { return Managers.instance.isAutoLoadFlag; }
        set { Managers.instance.isAutoLoadFlag = value; }
    }

    /// <summary>
    /// 全リソースデータ取得チェック
    /// </summary>
    /// <param name="OnCheckEndDownload">チェック完了コールバック</param>
    public static void CheckDownload(Action<int> OnCheckEndDownload)
    {
        // キャッシュリストの構築とタイムリミットのチェック
        FileDownloader.Instance.CheckCacheList(() =>
            {
                // バージョンリストのダウンロード
                FileDownloader.Instance.DownloadVersionList(() =>
                    {
                        // ダウンロードファイルチェック
                        int restDownloadSize = FileDownloader.RestDownloadSize;

                        // Any remaining download means the bound data may be out of date, so both
                        // bind flags are cleared; a size of zero leaves them as they were.
                        if (restDownloadSize > 0)
                        {
                            Instance.isBindFlag1 = false;
                            Instance.isBindFlag2 = false;
                        }

                        // コールバック
                        OnCheckEndDownload.Invoke(restDownloadSize);
                    });

            });
    }
    

    /// <summary>
    /// 最低限の取得データチェック
    /// </summary>
    /// <param name="OnTinyCheckEndDownload">チェック完了コールバック</param>
    public static void TinyCheckDownload(Action<int> OnTinyCheckEndDownload)
    {
        // バージョンリストのダウンロード
        FileDownloader.Instance.TinyDownloadVersionList(() =>
        {
            // ダウンロードファイルチェック
            int restDownloadSize = FileDownloader.RestDownloadSize;

            // Same reset as CheckDownload, but this path downloads only the tiny version list and
            // skips the cache-list check.
            if (restDownloadSize > 0)
            {
                Instance.isBindFlag1 = false;
                Instance.isBindFlag2 = false;
            }

            // コールバック
            OnTinyCheckEndDownload.Invoke(restDownloadSize);
        });
    }

    /// <summary>
    /// キャッシュのリセット
    /// </summary>
    public static void ResetCache()
    {
        FileManager.FileManager.ReloadCacheTable();
    }

    /// <summary>
    /// バインドのリセット
    /// </summary>
    public static void ResetBind()
    {
        // Clears only the private flags; IsBindFlag stays set, so a later BindForRestAsync still
        // takes its short path unless ResetBindFlag is called too.
        Instance.isBindFlag1 = false;
        Instance.isBindFlag2 = false;
    }

    /// <summary>
    /// リソース全般のバインド
    /// </summary>
    public static bool BindForResources()
    {
        // Only the sound data is bound on this path; once isBindFlag1 is true, whether set here or
        // by a finished BindForRestAsync, the call returns true without binding again.
        if (Instance.isBindFlag1)
        {
            return true;
        }

        // A failed bind leaves the flag false, so the next call retries.
        if(!SoundManager.Instance.BindData())
        {
            return false;
        }

        Instance.isBindFlag1 = true;

        return true;
    }

    /// <summary>
    /// リソース全般のバインド
    /// </summary>
    public YieldInstruction BindForRestAsync(Action onResultAction = null)
    {
        // The coroutine has no yield inside the bind chain, so it ends as soon as the chain is
        // started; waiting on the returned object does not wait for the binds, and onResultAction
        // is the completion signal.
        return StartCoroutine(BindForRestAsyncMain(onResultAction));
    }

    private IEnumerator BindForRestAsyncMain(Action onResultAction)
    {
        // IsBindFlag is set before the chain finishes, so a call made while a bind is still
        // running also takes this path and invokes its callback right away.
        if(IsBindFlag)
        {
            isBindFlag1 = true;
            isBindFlag2 = true;

            if (onResultAction != null)
            {
                onResultAction.Invoke();
            }

            yield break;
        }

        IsBindFlag = true;

        // ストップウォッチパフォーマンス測定
        Configure.Condition("FileManager.BindTimeLog", () =>
        {
            UnityEngine.Debug.Log("Bind start");
        });
     
        float laptime = 0;
        // One stopwatch is reset and restarted after each step, so sec is that step's own duration
        // and laptime the running total; for steps of 0.5 s and 1.2 s, the second log prints sec
        // 1.2 and total 1.7.
        Stopwatch sw = new Stopwatch();
        sw.Start();

        float sec;
        // The order is fixed by nesting: Sound, MasterData, Excel, Stage, then String, each
        // starting only when the previous completion callback runs.
        SoundManager.Instance.BindAsync(() => {
            // ストップウォッチパフォーマンス測定
            sec = (float)sw.ElapsedMilliseconds / 1000;
            laptime += sec;
            Configure.Condition("FileManager.BindTimeLog", () =>
            {
                UnityEngine.Debug.Log("1/5 SoundManager:" + sec + " total:" + laptime);
            });
            sw.Reset();
            sw.Start();

        MasterDataManager.Instance.BindDataAsync(()=> {
                    // ストップウォッチパフォーマンス測定
                    sec = (float)sw.ElapsedMilliseconds / 1000;
                    laptime += sec;
                    Configure.Condition("FileManager.BindTimeLog", () =>
                    {
                        UnityEngine.Debug.Log("2/5 MasterDataManager:" + sec + " total:" + laptime);
                    });
                    sw.Reset();
                    sw.Start();
                ExcelDataManager.Instance.BindDataAsync(() => {
                        // ストップウォッチパフォーマンス測定
                        sec = (float)sw.ElapsedMilliseconds / 1000;
                        laptime += sec;
                        Configure.Condition("FileManager.BindTimeLog", () =>
                        {
                            UnityEngine.Debug.Log("3/5 ExcelDataManager:" + sec + " total:" + laptime);
                        });
                        sw.Reset();
                        sw.Start();
                    StageDataManager.Instance.BindDataAsync(()=> {
                            sec = (float)sw.ElapsedMilliseconds / 1000;
                            laptime += sec;
                            Configure.Condition("FileManager.BindTimeLog", () =>
                            {
                                UnityEngine.Debug.Log("4/5 StageDataManager:" + sec + " total:" + laptime);
                            });
                            sw.Reset();
                            sw.Start();
                        StringManager.Instance.BindDataAsync(()=> {
                                // ストップウォッチパフォーマンス測定
                                sec = (float)sw.ElapsedMilliseconds / 1000;
                                laptime += sec;
                                Configure.Condition("FileManager.BindTimeLog", () =>
                                {
                                    UnityEngine.Debug.Log("5/5 StringManager:" + sec + " total:" + laptime);
                                    UnityEngine.Debug.Log("Bind end");
                                });
                                // Both flags are set only after the last step, so from then on
                                // BindForResources returns true without doing any work.
                                isBindFlag1 = true;

                                isBindFlag2 = true;

                                if (onResultAction != null) {
                                    onResultAction.Invoke();
                                }
                            });
                        });
                    });
                });            
            });
    }

    /// <summary>
    /// バインドフラグのリセット
    /// </summary>
	public void ResetBindFlag()
	{
		// Clears only IsBindFlag, letting the next BindForRestAsync run the full chain; the
		// private flags keep their values.
		IsBindFlag = false;
	}
    #endregion

    #region "static"
    /// <summary>
    /// キャッシュされたオブジェクトの取得
    /// </summary>
    /// <param name="name">オブジェクト名</param>
    public static object GetCacheData(string name)
    {
        // Returns null both for a missing name and for a name stored with a null value.
        if (instance.cacheDict.ContainsKey(name))
        {
            return instance.cacheDict[name];
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// キャッシュするオブジェクトの登録
    /// </summary>
    /// <param name="name">オブジェクト名</param>
    /// <param name="data">オブジェクト</param>
    public static void SetCacheData(string name, object data)
    {
        // Setting a name that already exists overwrites its value.
        if (instance.cacheDict.ContainsKey(name))
        {
            instance.cacheDict[name] = data;
        }
        else
        {
            instance.cacheDict.Add(name, data);
        }
    }

    /// <summary>
    /// キャッシュするオブジェクトの破棄
    /// </summary>
    /// <param name="name">オブジェクト名</param>
    public static void ClearCacheData(string name)
    {
        // Removing a name that is not present does nothing.
        if (instance.cacheDict.ContainsKey(name))
        {
            instance.cacheDict.Remove(name);
        }
    }

    /// <summary>
    /// キャッシュ全体まとめて強制破棄
    /// </summary>
    public static void ClearAllCacheData()
    {
        instance.cacheDict.Clear();
    }
    #endregion
}
