/*
 * Merges sound-list entries read from the binary file "SoundList2.bdat" into a copy of a given
 * list. MergeBind loads and decodes the file and deserializes its BSON into a JObject. For each
 * element of the "SoundList" array, it overwrites the fields of the entry with the same name or
 * appends a new entry. Decode and deserialize timings are logged through Configure.Condition
 * calls. A parse failure is logged, and the list merged so far is still returned.
 */
using UnityEngine;
using PellevoLib.CS;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Bson;
using FileManager;
using System;
using System.Diagnostics;

public class ExcelSoundList {
    static System.Action _setDataCallback;

    public static List<ExcelSoundLists.SoundList> MergeBind(List<ExcelSoundLists.SoundList> dataList){
		// Only the list is copied. Its entries are the caller's objects, so updating a matched
		// entry also changes the caller's data.
		var result = new List<ExcelSoundLists.SoundList>(dataList);
        var file = FileLoader.Load("SoundList2.bdat");
        // If the file is missing or failed to load, the copy comes back unchanged.
        if(file != null && !file.IsLoadError) {
            var timer = new Stopwatch();
            timer.Start();
            // Decode runs on the loaded file before its Bytes are read as BSON below.
            FileManager.FileManager.Decode(file);
            Configure.Condition("FileManager.BindTimeLog", () => {
                UnityEngine.Debug.Log("fileName:SoundList2.bdat decode time:" + timer.ElapsedMilliseconds / 1000.0f);
            });
            // The stopwatch restarts here, so the second log measures only deserialization, in
            // seconds (for example, 1500 ms gives 1.5).
            timer.Reset();
            timer.Start();
            try {
                JObject jObject = null;

                using(var stream = new MemoryStream(file.Bytes))
                using(var reader = new BsonReader(stream)) {
                    jObject = new JsonSerializer().Deserialize<JObject>(reader);
                }
                Configure.Condition("FileManager.BindTimeLog", () => {
                    UnityEngine.Debug.Log("fileName:SoundList2.bdat Deserialize time:" + timer.ElapsedMilliseconds / 1000.0f);
                });

                var list = jObject["SoundList"];
                foreach(var obj in list.ToJArray()) {
                    var name = (string)obj["name"];
                    // The match is a linear search by name. Entries appended earlier in this loop
                    // are searched too, so a name repeated in the file updates the entry it
                    // created.
                    var data = result.Find(dt => dt.name == name);
                    if(data == null) {
                        data = new ExcelSoundLists.SoundList ();
                        data.name = name;
                        data.filename = (string)obj["filename"];
                        data.volumeType = (string)obj["volume_type"];
                        data.volume = (int)obj["volume"];
                        data.pitch = (int)obj["pitch"];
                        data.loop = (bool)obj["loop"];
                        data.destroyType = (string)obj["destroy_type"];
                        data.overlapType = (string)obj["overlap_type"];
                        data.preload = (bool)obj["preload"];
                        // Each scene preload flag is read by key from the "preloads" object, with
                        // false as the default passed in.
                        data.preloadSceneTitle = obj["preloads"].GetOrDefault<bool>("01_Title", false);
                        data.preloadSceneHome = obj["preloads"].GetOrDefault<bool>("02_Home", false);
                        data.preloadSceneGame = obj["preloads"].GetOrDefault<bool>("03_Game", false);
                        data.preloadSceneResult = obj["preloads"].GetOrDefault<bool>("04_Result", false);
                        data.preloadScenePvp = obj["preloads"].GetOrDefault<bool>("05_Pvp", false);
                        result.Add(data);
                    } else {
                        data.filename = (string)obj["filename"];
                        data.volumeType = (string)obj["volume_type"];
                        data.volume = (int)obj["volume"];
                        data.pitch = (int)obj["pitch"];
                        data.loop = (bool)obj["loop"];
                        data.destroyType = (string)obj["destroy_type"];
                        data.overlapType = (string)obj["overlap_type"];
                        data.preload = (bool)obj["preload"];
                        data.preloadSceneTitle = obj["preloads"].GetOrDefault<bool>("01_Title", false);
                        data.preloadSceneHome = obj["preloads"].GetOrDefault<bool>("02_Home", false);
                        data.preloadSceneGame = obj["preloads"].GetOrDefault<bool>("03_Game", false);
                        data.preloadSceneResult = obj["preloads"].GetOrDefault<bool>("04_Result", false);
                        data.preloadScenePvp = obj["preloads"].GetOrDefault<bool>("05_Pvp", false);
                    }
                }
            }
            catch(Exception e) {
                Configure.Condition("Dev", () => {
                    UnityEngine.Debug.Log("<color=red><b>SoundListが間違ってます</b></color>");
                });
                UnityEngine.Debug.LogException(e);
            }
        }
        
        return result; 
    }
}
