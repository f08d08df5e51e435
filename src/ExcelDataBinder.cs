/*
 * Loads a named data file, decodes it, reads its bytes as BSON into a JObject and passes that to a
 * subclass's BindDataMain, reporting progress through IsError, IsBinded and IsEndBind. fileName
 * must be set before BindAsyncStart runs, and callers poll IsEndBind rather than waiting on the
 * coroutine itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Bson;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using FileManager;
using System.Diagnostics;
using Debug = UnityEngine.Debug;

public class ExcelDataBinder : MonoBehaviour
{
	void Awake()
	{
		IsError = false;
		IsBinded = false;
		fileName = string.Empty;
	}
	
	protected JObject LoadFile()
	{
		// A null or failed file makes LoadFileDecode return null, which BindAsyncStart takes as
		// the cue to try the stream load instead.
		IFile _file = FileManager.FileLoader.Load(fileName);
		return LoadFileDecode(_file);
	}
	
	protected void LoadStreamAsset(System.Action<JObject> onResultAction = null)
	{
		FileManager.FileLoader.LoadStreamAsync(fileName, _file =>
		{
			
			if(onResultAction != null){onResultAction( LoadFileDecode(_file) );}
		});
	}
	
	private JObject LoadFileDecode(IFile _file)
	{
		if(_file == null || _file.IsLoadError == true)
		{
			Configure.Condition("Dev", ()=>{Debug.Log("LoadError:"+fileName);});
			return null;
		}
		
		var stopwatch = new Stopwatch();
		stopwatch.Start();
		
		// Must run before Bytes are read as BSON below.
		FileManager.FileManager.Decode(_file);
		
		// ElapsedMilliseconds over 1000 logs seconds, e.g. 250 ms shows as 0.25; the stopwatch is
		// then reset so the deserialize time is measured on its own.
		Configure.Condition("FileManager.BindTimeLog", ()=>{Debug.Log("fileName:"+fileName+" decode time:"+(stopwatch.ElapsedMilliseconds / 1000.0f));});
		
		stopwatch.Reset();
		stopwatch.Start();
		
		JObject objectData;
		using (Stream stream = new MemoryStream(_file.Bytes))
		using (BsonReader reader = new BsonReader(stream))
		{
			var serializer = new JsonSerializer();
			objectData = serializer.Deserialize<JObject>(reader);
		}
		
		Configure.Condition("FileManager.BindTimeLog", ()=>{Debug.Log("fileName:"+fileName+" Deserialize time:"+(stopwatch.ElapsedMilliseconds / 1000.0f));});
		
		return objectData;
	}
	
	
	// Status
	public bool IsError { get; private set; }
	public bool IsBinded { get; private set; }
	public bool IsEndBind{ get{ return IsError || IsBinded; } }
	
	
	public string fileName { get; protected set; }
	
	
	public virtual void BindDataMain(JObject objectData)
	{}
	
	public IEnumerator BindAsyncStart()
	{
		IsError = false;
		IsBinded = false;
		
		JObject jsonData = LoadFile();
		
		if(jsonData != null)
		{
			BindDataMain(jsonData);
			IsBinded = true;
		}else{
			// The callback may fire after this coroutine has already ended, so only IsEndBind
			// marks the end of binding.
			LoadStreamAsset((jsonData_Resources)=>
			{
				if(jsonData_Resources != null){
					BindDataMain(jsonData_Resources);
					IsBinded = true;
				}else{
					IsError = true;
				}
			});
		}
		yield break;
	}
}
