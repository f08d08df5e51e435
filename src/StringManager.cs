/*
 * A single Unity component holds the message table, which maps message codes to display text. On
 * Awake it fills a base dictionary from the bundled ExcelStringData resource and copies it into
 * the working dictionary. BindData or BindDataAsync then rebuild the working dictionary from that
 * base. They overlay entries from StringData.bdat (BSON) and ExStringData.bdat (binary), and later
 * entries overwrite earlier ones. The static lookups all go through the one instance, so they need
 * Awake to have run first, and they turn stored backslash-n pairs into real newlines.
 */
using System;
using System.IO;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Bson;
using PellevoLib.CS;
using FileManager;
using SLua;


[CustomLuaClass]
public class StringManager : MonoBehaviour
{
    /// <summary>
    /// Set by the first component to Awake; any later copy destroys its own GameObject.
    /// </summary>
    static StringManager instance;
    /// <summary>
    /// Filled once from the resource and never changed afterwards, so every bind can start again
    /// from it.
    /// </summary>
    Dictionary<string, string> resourceMessageDict;
    /// <summary>
    /// Working table read by every lookup; each bind replaces it with a fresh copy of the base
    /// table.
    /// </summary>
    Dictionary<string, string> messageDict;

    /// <summary>
    /// False after initialisation and set true when a bind finishes, whether or not any file was
    /// found.
    /// </summary>
    bool isBindFlag;
    public StringManager()
    {

    }
    public static StringManager Instance
    {
        get
        {
            return instance;
        }
    }

    void Awake()
    {
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(this.gameObject);
        // Resource entries go in with Add, so a key that appears twice in the resource data throws
        // here.
        InitializeResourceBindData();
    }

    public bool isBinded
    {
        get
        {
            return isBindFlag;
        }
    }

    void InitializeResourceBindData()
    {
        isBindFlag = false;
        resourceMessageDict = new Dictionary<string, string>();
        var bindData = Resources.Load("ExcelStringData") as ExcelStringData;
        for (var i = 0; i < bindData.stringData.Count; i++)
        {

            resourceMessageDict.Add(bindData.stringData[i].key, bindData.stringData[i].value);
        }
        // Starting from a copy lets lookups work before any bind has run.
        this.messageDict = new Dictionary<string, string>(this.resourceMessageDict);
    }

    public bool BindData()
    {
        // Resetting first drops any overlay left by an earlier bind.
        this.messageDict = new Dictionary<string, string>(this.resourceMessageDict);

        IFile file;
        file = FileLoader.Load("StringData.bdat");
        if (file != null && !file.IsLoadError)
        {
            // The file's Bytes are read only after Decode has been run on the file.
            FileManager.FileManager.Decode(file);
            try
            {
                JObject json;
                using (Stream stream = new MemoryStream(file.Bytes))
                using (BsonReader reader = new BsonReader(stream))
                {
                    JsonSerializer serializer = new JsonSerializer();
                    json = serializer.Deserialize<JObject>(reader);
                }
                // The root must hold a "StringData" array of objects with "id" and "message"; an
                // existing key is overwritten and a new key is added.
                foreach (JToken data in json["StringData"].ToJArray())
                {
                    var key = (string)data["id"];
                    if (this.messageDict.ContainsKey(key))
                    {
                        this.messageDict[key] = (string)data["message"];
                    }
                    else
                    {
                        this.messageDict.Add(key, (string)data["message"]);
                    }
                }
                // A successful BSON parse returns here, so this method then skips
                // ExStringData.bdat.
                isBindFlag = true;
                return true;
            }
            catch
            {
                // Any exception while parsing lands here and is only logged under the Dev
                // condition. Entries merged before the failure stay, and execution falls through
                // to the binary file.
                Configure.Condition("Dev", () =>
                {
                    Debug.LogError("追加テキストのデータが間違ってます");
                });
            }
        }

        file = FileLoader.Load("ExStringData.bdat");
        if (file != null && !file.IsLoadError)
        {
            FileManager.FileManager.Decode(file);
            using (Stream stream = new MemoryStream(file.Bytes))
            {
                var btReader = new BinaryReader(stream);
                // The layout is a UInt16 count followed by that many key/value pairs of
                // length-prefixed strings. A count of 2, for example, reads four strings.
                int count = btReader.ReadUInt16();
                while (count > 0)
                {
                    var key = btReader.ReadString();
                    var value = btReader.ReadString();
                    if (this.messageDict.ContainsKey(key))
                    {
                        this.messageDict[key] = value;
                    }
                    else
                    {
                        this.messageDict.Add(key, value);
                    }
                    count--;
                
                }
                
            }
            isBindFlag = true;
            return true;            
        }
        else
        {
            // With neither file present the bind still counts as done, so BindData returns true on
            // every path that does not throw.
            isBindFlag = true;
        }
        return true;
    }

    public YieldInstruction BindDataAsync(Action onResultAction = null)
    {
        // The returned Coroutine lets a caller yield until the bind and the callback have
        // finished.
        return StartCoroutine(this.BindDataAsyncMain(onResultAction));
    }

    IEnumerator BindDataAsyncMain(Action onResultAction)
    {
        this.messageDict = new Dictionary<string, string>(this.resourceMessageDict);

        // After the reset the coroutine waits one frame before it loads any file.
        yield return 0;

        IFile file;
        file = FileLoader.Load("StringData.bdat");
        if (file != null && !file.IsLoadError)
        {
            FileManager.FileManager.Decode(file);
            try
            {
                JObject json;
                using (Stream stream = new MemoryStream(file.Bytes))
                using (BsonReader reader = new BsonReader(stream))
                {
                    JsonSerializer serializer = new JsonSerializer();
                    json = serializer.Deserialize<JObject>(reader);
                }
                foreach (JToken data in json["StringData"].ToJArray())
                {
                    var key = (string)data["id"];
                    if (this.messageDict.ContainsKey(key))
                    {
                        this.messageDict[key] = (string)data["message"];
                    }
                    else
                    {
                        this.messageDict.Add(key, (string)data["message"]);
                    }
                }
            }
            catch
            {
                Configure.Condition("Dev", () =>
                {
                    Debug.LogError("追加テキストのデータが間違ってます");
                });
            }
        }

        file = FileLoader.Load("ExStringData.bdat");
        if (file != null && !file.IsLoadError)
        {
            FileManager.FileManager.Decode(file);
            using (Stream stream = new MemoryStream(file.Bytes))
            {
                var btReader = new BinaryReader(stream);
                int count = btReader.ReadUInt16();
                while (count > 0)
                {
                    var key = btReader.ReadString();
                    var value = btReader.ReadString();
                    if (this.messageDict.ContainsKey(key))
                    {
                        this.messageDict[key] = value;
                    }
                    else
                    {
                        this.messageDict.Add(key, value);
                    }
                    count--;

                }

            }
        }
        // Unlike BindData, both files are applied here even when the BSON parse succeeds.
        isBindFlag = true;
        if (onResultAction != null)
        {
            onResultAction.Invoke();
        }
    }



    public static string Format(string messageCode, params object[] strs)
    {
        // With no arguments the raw text comes back and no formatting is done.
        if (strs == null || strs.Length == 0)
        {
            Configure.Condition("Dev", () =>
            {
                Debug.Log("Formatデータが無い messageCode:" + messageCode);
            });
            return GetString(messageCode);
        }
        // For example, "{0} of {1}" with ("3", "5") gives "3 of 5"; a placeholder index beyond the
        // arguments makes string.Format throw.
        return string.Format(GetString(messageCode), strs);
    }

    public static string GetString(string messageCode)
    {
        return Instance.GetStringMain(messageCode);
    }

    string GetStringMain(string messageCode)
    {
        // A missing code gives an empty string and is logged only under the Dev condition.
        if (messageDict.ContainsKey(messageCode))
        {
            // This replaces the two-character sequence backslash-n that is stored in the data.
            return messageDict[messageCode].Replace(@"\n", "\n");
        }
        else
        {
            Configure.Condition("Dev", () =>
            {
                Debug.Log("not found messageCode " + messageCode);
            });
            return string.Empty;
        }
    }

    public static string GetString(string messageCode, params object[] args)
    {
        return Instance.GetStringMain(messageCode, args);
    }

    string GetStringMain(string messageCode, params object[] args)
    {
        var message = GetString(messageCode);
        for (int i = 0; i < args.Length; i++)
        {
            // Plain text replacement is used instead of string.Format, so stray braces are left
            // alone. For example, "Lv {0}" with (7) gives "Lv 7".
            message = message.Replace("{" + i + "}", args[i].ToString());
        }
        return message.Replace(@"\n", "\n");
    }

    /// <summary>
    /// messageCodeのmessageをパラメータを置き換えて投げ返す
    /// paramYmlはObj型ハッシュ
    /// </summary>

    public static string EditMessage(string messageCode, string paramYml)
    {
        return Instance.EditMessageMain(messageCode, paramYml);
    }

    string EditMessageMain(string messageCode, string paramYml)
    {
        // paramYml is parsed as a JSON object whose keys are "0", "1" and so on.
        var param = JsonConvert.DeserializeObject<Dictionary<string, object>>(paramYml);
        // With an empty code the "0" parameter is returned if present, otherwise the raw paramYml
        // string.
        if (messageCode == string.Empty)
        {
            if (param != null && param.ContainsKey("0"))
            {
                return param["0"].ToString();
            }
            return paramYml;
        }

        var message = GetString(messageCode);

        if (param != null)
        {
            // Substitution stops at the first missing index. With keys "0", "1" and "3", only {0}
            // and {1} are replaced.
            for (int i = 0; param.ContainsKey(i.ToString()); i++)
            {
                var key = param[i.ToString()].ToString();
                //最初の文字が@ならそれをカギにして文字列データから表示する
                if (key.Length > 2 && key.Substring(0, 1) == "@")
                {
                    // "@ab" looks up code "ab" and inserts its text. "@a" has length 2, so it
                    // fails the length check and is inserted as written.
                    message = message.Replace("{" + i + "}", GetString(key.Substring(1)));
                }
                else
                {
                    message = message.Replace("{" + i + "}", key);
                }
            }
        }
        return message.Replace(@"\n", "\n");
    }

    /// <summary>
    /// テキストのオーバロード
    /// 取得できなかった場合はmessageCodeをそのまま返す
    /// </summary>
    public static string T(string messageCode)
    {
        // If the code is missing the code itself is returned, so T("Title") gives "Title" when
        // there is no entry for it.
        var message = instance.GetStringMain(messageCode);
        if (string.IsNullOrEmpty(message))
        {
            return messageCode;
        }
        else
        {
            return message;
        }
    }
}
