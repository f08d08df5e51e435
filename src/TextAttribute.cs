using System;
using System.Reflection;

/// <summary>
/// 独自属性クラス enum に割り当てて使う。
/// [Text("Hello Unity.")]
/// なんて感じで表現できるもので enum に対して設定して、文字列から 列挙型 を取得したり、列挙型から割り当てられた文字列を取得したりできる。
/// </summary>
[AttributeUsage(AttributeTargets.Field, AllowMultiple=false, Inherited=false)]
public class TextAttribute : Attribute
{
	public string text;
	public TextAttribute(string text){this.text = text;}
	
	/// <summary>
	/// text で与えられた文字列から enum 列挙型を取得するメソッド
	/// ex : HEROINE emu = TextAttribute.GetEnum<HEROINE>("em");
	/// public enum HEROINE { [Text("em")]EMILIA, [Text("ra")]RAM, [Text("re")]REM, [Text("sh")]SHINO, [Text("el")]ELIZA, [Text("fe")]FELIS, [Text("ah")]AHA }; 
	/// </summary>
	public static T GetEnum<T>(string text) where T : struct, IComparable, IConvertible, IFormattable
	{
		// Returns the first member whose label equals text exactly, case included.
		FieldInfo[] fields = typeof(T).GetFields(); 
		foreach(FieldInfo field in fields) 
		{ 
			TextAttribute attr = Attribute.GetCustomAttribute(field, typeof(TextAttribute)) as TextAttribute;
			
			if( attr != null && attr.text == text ){
				return (T)field.GetValue(null); 
			}
		}
		// No match gives default(T), value 0, which a caller cannot tell apart from a member with
		// value 0.
		return default(T); 
	}

	/// <summary>
	/// text で設定された文字列から 文字列に変換するメソッド
	/// EX : string result = TextAttribute.ToString(HEROINE.REM);
	/// </summary>
	public static string ToString(Enum value)
	{
		Type type = value.GetType();
		// A value that is not a named member gives a null name, and GetField then throws; a member
		// without a label makes attrs[0] throw.
		string name = Enum.GetName(type, value);
		var attrs = (TextAttribute[])type.GetField(name).GetCustomAttributes(typeof(TextAttribute), false);
		return attrs[0].text;
	}


}
