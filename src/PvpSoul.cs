/*
 * Holds one record with id, name, parameter, probability, jewel flag, target and text fields in
 * obscured storage. Records are shared through a static int-keyed Dict that starts empty.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using Newtonsoft.Json;

public class PvpSoul
{
	public static Dictionary<int, PvpSoul> Dict = new Dictionary<int, PvpSoul>();

	ObscuredInt _Id;
	public int Id {
		get {return _Id; }
		set { _Id = value; }
	}

	ObscuredString _Name;
	public string Name {
		get {return _Name; }
		set { _Name = value; }
	}

	ObscuredString _Param;
	public string Param {
		get {return _Param; }
		set { _Param = value; }
	}

	ObscuredInt _Prob;
	public int Prob {
		get {return _Prob; }
		set { _Prob = value; }
	}

	ObscuredBool _IsJewel;
	public bool IsJewel {
		get {return _IsJewel; }
		set { _IsJewel = value; }
	}

	ObscuredString _Target;
	public string Target {
		get {return _Target; }
		set { _Target = value; }
	}

	ObscuredString _Desc;
	public string Desc {
		get {return _Desc; }
		set { _Desc = value; }
	}

	ObscuredString _Desc2;
	public string Desc2 {
		get {return _Desc2; }
		set { _Desc2 = value; }
	}

	ObscuredString _Memo1;
	public string Memo1 {
		get {return _Memo1; }
		set { _Memo1 = value; }
	}

	ObscuredString _GameDesc;
	public string GameDesc {
		get {return _GameDesc; }
		set { _GameDesc = value; }
	}


    public override string ToString()
    {

        // Json.NET writes the public properties as plain values, while its default rules leave out
        // the private obscured fields and the static Dict. The trailing ToString returns the same
        // string.
        return JsonConvert.SerializeObject(this).ToString();
        
    }
}
