/*
 * Shows text through TextEngine's NGUI device as child UILabels and reveals it one character at a
 * time. Setting text destroys the old children, clears the shared list, compiles the string to
 * maxLineWidth and draws it under this object. Update then adds a character to the tracked labels
 * in list order until all are full, and then sets IsEnded. A speed of 0 shows everything at once.
 * ViewAll and BoostView let callers skip or speed up the reveal.
 */
using UnityEngine;
using System.Collections.Generic;
using TextEngine;
using TextEngine.NGUI;

public class NGUITEXT : MonoBehaviour {

	public static UIRoot currentRoot;
	/// <summary>
	/// Static, so the last instance to run Awake sets the depth for all instances.
	/// </summary>
	public static int currentDepth=0;
	public int maxLineWidth;
	public int depth;
	public Font defaultFont;
	private float speed=2;
	private int defaultFontSize=32;
	private Color defaultFontColor=Color.black;
	private string viewtext=string.Empty;

	private float dispTime;

	/// <summary>
	/// Static and shared by every instance; both OnDisable and the text setter clear it.
	/// </summary>
	public static List<textLabelData> textObjectList=new List<textLabelData>();

	private TxCompiler compiler;
	private bool endFlag=false;
	private bool updateFlag=false;

	void Awake()
	{
		currentRoot=NGUITools.FindInParents<UIRoot>(transform);
		currentDepth=depth;
	}

	void Update()
	{
		if(updateFlag)
		{
			if(speed==0)
			{
				//全部一括表示
				for(int i=0;i<textObjectList.Count;i++)
				{
					textObjectList[i].count=textObjectList[i].maxcount;
					textObjectList[i].gameObject.GetComponent<UILabel>().text=textObjectList[i].text;
				}
				updateFlag=false;
				endFlag=true;
			}
			else
			{
				//文字追加
				dispTime-=Time.deltaTime;
				if(dispTime<=0)
				{
					// With the default speed of 2 this is 2/60 ≈ 0.033 s, about 30 characters per
					// second.
					dispTime=speed/60.0f;

					bool flag=false;
					for(int i=0;i<textObjectList.Count;i++)
					{
						// Only the first label that is not yet full gains a character, so labels
						// fill strictly one after another.
						if(textObjectList[i].maxcount>textObjectList[i].count)
						{
							//1文字追加
							textObjectList[i].count++;
							textObjectList[i].gameObject.GetComponent<UILabel>().text=textObjectList[i].text.Substring(0,textObjectList[i].count);
							flag=true;
							break;
						}
					}

					// No label could grow, so the reveal is complete.
					if(flag==false)
					{
						updateFlag=false;
						endFlag=true;
					}
				}
			}
		}
	}

	void OnDisable(){
		if (compiler != null) {
			compiler.Dispose ();
			compiler = null;
		}
		textObjectList.Clear ();
		viewtext=string.Empty;
		foreach (Transform trans in transform) {
			Destroy(trans.gameObject);
		}
	}

	public class textLabelData
	{
		public GameObject gameObject;
		public string text;
		public int maxcount;
		public int count;
		public textLabelData()
		{
			
		}
	}

	public string text{
		get{
			return viewtext;
		}
		set{
			// Setting the same string again is ignored and does not restart the reveal.
			if(viewtext!=value)
			{
				//初期設定（表示）
				textObjectList.Clear();
				foreach(Transform obj in transform)
				{
					Destroy(obj.gameObject);
				}
				
				viewtext=value;
				endFlag=false;
				updateFlag=false;
				// Engine defaults and device registration run only when no compiler exists, which
				// is the first time or after OnDisable disposed it.
				if (compiler == null) {
					// デフォルトフォントの設定.
					TxEngine.DefaultFont = defaultFont;
					// 1行の最大幅を設定.
					TxEngine.DefaultFontSize = defaultFontSize;
					
					TxEngine.DefaultColor =TxColor.Parse((UnityEngine.Color32)defaultFontColor);
					
					// デバイスの登録.
					TxEngine.RegisterDevice (new NGUIDevice());
					
					// Compiler の取得.
					compiler = TxEngine.GetCompiler();
				}
				
				compiler.Compile (viewtext, maxLineWidth);
				
				// Empty text draws nothing and counts as finished at once.
				if(viewtext!=string.Empty)
				{
					compiler.Draw(this);
					updateFlag=true;
					// A zero timer makes the next Update show the first character immediately.
					dispTime=0;
				}
				else
				{
					endFlag=true;
				}

			}
		}
	}

	/////文字列の数を返す
	public int StringLength{
		get{
			int cnt=0;
			for(int i=0;i<textObjectList.Count;i++)
			{
				// The total is the sum of each label's full length, not the count shown so far.
				cnt+=textObjectList[i].maxcount;
			}
			return cnt;
		}
	}

	/////Lineの数を返す
	public int LineLength{
		get{
			if(compiler==null)
				return 0;

			return compiler.LineCount;
		}
	}
	/////終了を返す
	public bool IsEnded{
		get{
			return endFlag;
		}
	}

	//文字をすべて表示させる
	public void ViewAll()
	{
		if(endFlag==false)
		{
			endFlag=true;
			updateFlag=false;
			for(int i=0;i<textObjectList.Count;i++)
			{
				textObjectList[i].gameObject.GetComponent<UILabel>().text=textObjectList[i].text;
			}
		}
	}

	/// <summary>
	/// 表示スピード 0で一括表示
	/// </summary>
	public float Speed{
		set{
			speed=value;
		}

	}

	/// <summary>
	/// 表示ブースト（表示をはやめする）
	/// </summary>
	public void BoostView(){
		if(endFlag==false)
		{
			// Zeroing the timer makes the next Update add a character straight away. Calling this
			// every frame gives one character per frame.
			dispTime=0;
		}
	}
}
