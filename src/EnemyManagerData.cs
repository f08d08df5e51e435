/*
 * Holds per-enemy tuning values on a Unity component and moves them to and from binary files
 * through the nested EnemyManagerDB class. EnemyDB saves a snapshot of the component under the
 * project's Resources/EnemyData folder, named after the enemy. LoadDB reads that asset back by
 * name and deserializes it with BinaryFormatter. SetEnemyManagerData then copies the loaded values
 * onto a component.
 */
using UnityEngine;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

[System.Serializable]
public class EnemyManagerData : MonoBehaviour{

	public int _enemyNo;

	public float heightOffset = 0f;

	//Thời gian thực hiện của animation của enemy
	public float _enemyAnimDurationTime = 0.2f; 

	public bool isStan = false;

	public bool isDropFang = false;

	public bool is_cursor = true;

	public bool isDirFixed = false;

	//Tên animation đánh của enemy
	public string[] attackAnimeName = new string[15];
	//Khoảng cách mà animation đánh của enemy di chuyển
	public float[] attackAnimeDistance = new float[15];

	//Tên animation đánh đặc biệt của enemy
	public string[] specialAnimeName = new string[15];
	//Khoảng cách mà animation đánh đặc biệt của enemy di chuyển
	public float[] specialAnimeDistance = new float[15];

	public void MoveEnd()
	{
	}

	/// <summary>
	/// Resources.Load takes the path without its extension, so "EnemyData/Wolf" finds the
	/// Wolf.bytes file that EnemyDB writes.
	/// </summary>
	public static EnemyManagerDB LoadDB(string enemyName){
		TextAsset asset = Resources.Load ("EnemyData/"+enemyName) as TextAsset;

		return LoadDB (asset);
	}

	public static EnemyManagerDB LoadDB(TextAsset enemyAsset){

		// A missing asset returns null instead of throwing, so callers must check the result
		// before calling SetEnemyManagerData.
		if (enemyAsset == null) {
			return null;
		}

		BinaryFormatter formatter = new BinaryFormatter ();
		EnemyManagerDB data;

		using (MemoryStream stream = new MemoryStream (enemyAsset.bytes)) {
			// The cast throws if the stored object is not an EnemyManagerDB.
			data = (EnemyManagerDB)formatter.Deserialize (stream);
		}

		return data;
	}


	/// <summary>
	/// The existing file is deleted first, then recreated with FileMode.Create, so each save fully
	/// replaces the old contents.
	/// </summary>
	private void SaveToBinaryFile(string path)  
	{
		// The snapshot is built before the file is touched.
		var baseData = new EnemyManagerDB (this);
		if (File.Exists(path))  
		{  
			File.Delete(path);  
		}  
		using(var fs = new FileStream(path, FileMode.Create, FileAccess.Write))  
		{  
			var sw = new BinaryFormatter();  
			sw.Serialize(fs, baseData);  
			fs.Close();  
		}  
	}
	public void EnemyDB(string enemyName)
	{
		string allName = enemyName + ".bytes";
		// Application.dataPath is the project's Assets folder in the editor.
		string appPath = Application.dataPath + "/MyAssets/Resources/EnemyData/";
		SaveToBinaryFile(appPath + allName);
	}


	//db
	[System.Serializable]
	public class EnemyManagerDB
	{
		public int    _enemyNo;               //動物番号
		public float  heightOffset;			  //それぞれのenemyでの値を設定してください。
		public float _enemyAnimDurationTime = 0.2f;
		public bool isStan;
		public bool isDropFang;
		public bool is_cursor = true;
		public bool isDirFixed;


		//攻撃バリーションすべて。
		public string[] attackAnimeName = new string[15];

		//攻撃のバリエーションすべてを動かす範囲。
		public float[] attackAnimeDistance = new float[15];


		//特殊攻撃バリーションすべて。
		public string[] specialAnimeName = new string[15];

		//特殊攻撃バリエーションすべてを動かす範囲。
		public float[] specialAnimeDistance = new float[15];


		/// <summary>
		/// Arrays are copied by reference, so the snapshot shares the same array objects as the
		/// component; element edits made before serializing show up in both.
		/// </summary>
		public EnemyManagerDB(EnemyManagerData baseData)
		{
			this._enemyNo  				= baseData._enemyNo;
			this.heightOffset  			= baseData.heightOffset;

			this.attackAnimeName		= baseData.attackAnimeName;	   		//攻撃バリーション名称。
			this.attackAnimeDistance	= baseData.attackAnimeDistance;	   	//攻撃のバリエーションすべてを動かす範囲。
			this.specialAnimeName		= baseData.specialAnimeName;	   	//特殊攻撃バリーション名称。
			this.specialAnimeDistance	= baseData.specialAnimeDistance;   	//特殊攻撃のバリエーションすべてを動かす範囲。
			this.isStan					= baseData.isStan;
			this.isDropFang				= baseData.isDropFang;
			this.is_cursor				= baseData.is_cursor;

			this.isDirFixed				= baseData.isDirFixed;

			this._enemyAnimDurationTime = baseData._enemyAnimDurationTime;
		}

		/// <summary>
		/// The component takes the deserialized arrays themselves, not copies, so it reuses them
		/// until they are reassigned.
		/// </summary>
		public void SetEnemyManagerData(ref EnemyManagerData baseData)
		{
			baseData._enemyNo  = 			this._enemyNo;
			baseData.heightOffset  	= 		this.heightOffset;

			baseData.attackAnimeName =		this.attackAnimeName;	   		//攻撃バリーション名称。
			baseData.attackAnimeDistance =	this.attackAnimeDistance;		//攻撃のバリエーションすべてを動かす範囲。
			baseData.specialAnimeName =		this.specialAnimeName;	   		//特殊攻撃バリーション名称。
			baseData.specialAnimeDistance =	this.specialAnimeDistance;		//特殊攻撃のバリエーションすべてを動かす範囲。
			baseData.isStan 			=	this.isStan;
			baseData.isDropFang			=	this.isDropFang;
			baseData.is_cursor			=	this.is_cursor;

			baseData.isDirFixed			=	this.isDirFixed;

			baseData._enemyAnimDurationTime = this._enemyAnimDurationTime;
		}
	}



}
