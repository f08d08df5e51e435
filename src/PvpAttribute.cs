/*
 * Plain record of an id, name, description and image string in obscured fields. Its static Dict,
 * not initialized here, is what FangTemplate resolves its attribute slots against.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;


public class PvpAttribute
{
	public static Dictionary<string, PvpAttribute> Dict;

	ObscuredString _Id;
	public string Id {
		get {return _Id; }
		set { _Id = value; }
	}

	ObscuredString _Name;
	public string Name {
		get {return _Name; }
		set { _Name = value; }
	}

	ObscuredString _Desc;
	public string Desc {
		get {return _Desc; }
		set { _Desc = value; }
	}

	ObscuredString _Image;
	public string Image {
		get {return _Image; }
		set { _Image = value; }
	}
}
