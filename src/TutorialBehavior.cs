/*
 * Base class for tutorial step components. StartTutorial lifts the screen barrier, and
 * FinishTutorial disables the component and, by default, puts the barrier back. The class also
 * writes the type and every public instance field as tab-indented "key" : "value" lines, and
 * restores those fields from a dictionary of strings.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Reflection;
using System;

public class TutorialBehavior : MonoBehaviour
{
	public string label;
	public bool alive = true;
	
	protected void StartTutorial()
	{
		// バリアを解除して操作出来るようになる
		TutorialController.PopScreenBarrierActive();
	}
	
	protected void FinishTutorial(bool pushBarrier = true)
	{
		// 次のコンポーネントを実行する
		this.enabled = false;
		
		if(pushBarrier)
		{
			// バリアを設置して
			TutorialController.PushScreenBarrierActive();
		}
	}
	
	// シリアライズの実装
	protected string writeValue(string key, object value,bool flag)
	{
		// flag marks the last entry, and a trailing comma is added only when flag is false.
		return "\t\""+key+"\" : \""+value.ToString()+"\"" + ((flag == false) ? "," : "") + "\n";
	}
	
	protected string writeValues(string key, object[] values, bool flag)
	{
		string result = "\t\""+key+"\" : [";
		bool first = true;
		foreach(var v in values){
			if(!first){
				result = result +",";
			}
			first = false;
			result = result + "\"" +v.ToString() + "\"";
		}
		result = result + "]" + ((flag == false) ? "," : "") + "\n";
		
		return result;
	}

	public virtual string Serialize()
	{
		Type t = this.GetType();
		FieldInfo[] fields = t.GetFields(BindingFlags.Public | BindingFlags.Instance);
		
		int cnt = fields.Length;

		// cnt counts the entries still to write. The type line is last only when there are no
		// fields, and a field is last when cnt is 1. For example, with two fields the type line
		// and the first field get commas and the second field does not.
		string result = writeValue("type",t,(cnt <= 0));
		
		foreach(FieldInfo info in fields){
			if(info.FieldType.IsArray == true) {
				// Copy into object[] so arrays of value types such as int[] are boxed element by element.
				Array arr = (Array)(info.GetValue(this));
				object[] objs = new object[arr.Length];
				arr.CopyTo(objs,0);
				result = result + writeValues(info.Name,objs,(cnt<=1));
			}else{
				result = result + writeValue(info.Name,info.GetValue(this),(cnt<=1));
			}
			cnt--;
		}
		return result;
	}
	
	public virtual void Deserialize(Dictionary<string,object> dic)
	{
		Type t = this.GetType();
		FieldInfo[] fields = t.GetFields(BindingFlags.Public | BindingFlags.Instance);
		
		foreach(FieldInfo info in fields){
			if(dic.ContainsKey(info.Name)){
				Type type = info.FieldType;
				if(type.IsArray == true) {
					
					// Array values must arrive as an object[] of strings, and each element is
					// parsed by the array's element type. Element types other than int, float,
					// bool and string leave the field unchanged.
					object[] objs = dic[info.Name] as object[];
					TypeCode typeCode = Type.GetTypeCode(type.GetElementType());
					
					switch(typeCode){
					case TypeCode.Int32:{
						List<int> l = new List<int>();
						foreach(object obj in objs){
							l.Add(int.Parse(obj as string));
						}
						info.SetValue(this,l.ToArray());
						break;
					}
					case TypeCode.Single:{
						List<float> l = new List<float>();
						foreach(object obj in objs){
							l.Add(float.Parse(obj as string));
						}
						info.SetValue(this,l.ToArray());
						break;
					}
					case TypeCode.Boolean:{
						List<bool> l = new List<bool>();
						foreach(object obj in objs){
							l.Add(bool.Parse(obj as string));
						}
						info.SetValue(this,l.ToArray());
						break;
						
					}
					case TypeCode.String:{
						List<string> l = new List<string>();
						foreach(object obj in objs){
							l.Add(obj as string);
						}
						info.SetValue(this,l.ToArray());
						break;
					}
					}
				}else if(type.IsEnum && Enum.IsDefined(type,dic[info.Name] as string)){
					// Enum fields take the parsed member only when the string names a defined
					// member.
					info.SetValue(this,Enum.Parse( type, dic[info.Name] as string));
				}else{
					// Scalars are parsed from strings for int, float, bool and string. Fields of
					// any other type are left unchanged.
					TypeCode typeCode = Type.GetTypeCode(type);
					switch(typeCode){
					case TypeCode.Int32:{
						info.SetValue(this,int.Parse(dic[info.Name] as string));
						break;
					}
					case TypeCode.Single:{
						info.SetValue(this,float.Parse(dic[info.Name] as string));
						break;
					}
					case TypeCode.Boolean:{
						info.SetValue(this,bool.Parse(dic[info.Name] as string));
						break;
					}
					case TypeCode.String:{
						info.SetValue(this,dic[info.Name] as string);
						break;
					}
					}
				}
			}
		}
	}
}
