using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using SLua;

/// <summary>
/// Utilityクラスはそれだけでは独立しないような細い処理を書くためのクラスです。
/// 関数は自由に追加し、外部から必要な関数を呼んでください
/// </summary>
/// 

[CustomLuaClass]
public static class Util
{
	//上つけ文字禁則文字
	private static readonly String topPJChar = "，,、､。｡)]}）｝］」』?!！？ぁぃぅぇぉっゃゅょゎァィゥェォッャュョヮヵヶ♩♪";
	//下つけ文字禁則文字
	private static readonly String bottomPJChar = "({[（｛［〔〈《「『【〘〖〝‘“\"｟«";

	/// <summary>
	/// UILabel拡張メソッド　下つけ文字が下位行の先頭に来ないように改行する
	/// </summary>
	/// <param name="label"></param>
	/// <param name="text"></param>
	/// <returns></returns>
	public static string JPText(this UILabel label, string text){
		// Null or empty input is returned unchanged, so callers may pass null and get null back.
		if ( String.IsNullOrEmpty(text)) return text;

		// もしかしたら改行が\r\nかもしれないので置き換え
		text = text.Replace("\r\n", "\n");

		string wrapped;

		bool overlooked = true;

		// Repeats until a pass inserts no extra line break, because moving one character to a new
		// line can shift every later wrap point.
		while (overlooked) {
		// 1度しかやらない場合、下つけ文字の改善が再チェックできないので無限ループさせる
		if (label.Wrap(text, out wrapped) == false) {
			// テキスト幅に収まっている場合は、標準の改行処理ではwrapped文字列は帰ってこないので
			// ここで処理してあげる
			wrapped = text;
		}
		// datacnt walks text while i walks wrapped; they advance together only on matching
		// characters, so breaks added by Wrap are skipped in text.
		int cnt = wrapped.Length;
		int datacnt = 0;
		StringBuilder newwrt = new StringBuilder ();
		// あふれる判定は標準の処理でできたので、改善処理は無限ループ処理
		overlooked = false;

		// Once one break is inserted this pass, later lines are left for the next pass, since the
		// old wrap positions are no longer valid.
		for (int i = 0; i < cnt; i++) {
			// 標準の処理で"改行"が入っている場合、見てない
			if (overlooked == false) {
				// 次の行に移動
				if (i < cnt - 2 && wrapped [i + 1] != text [datacnt + 1] && wrapped [i + 1] == '\n') {
					// A character that must not start a line is about to begin the next line, so
					// the break is placed before the last character of this line instead.
					if (topPJChar.IndexOf (text [datacnt + 1]) >= 0) {
						newwrt.Append ('\n');
						// 改行したので、再度文字列チェックが必要。ループで調査しないようにフラグを立てる
						overlooked = true;
					}
				}
				
				// 前の行へ移動
				if (i < cnt - 1 && wrapped [i + 1] != text [datacnt + 1] && wrapped [i + 1] == '\n') {
					// A character that must not end a line, such as an opening bracket, sits at
					// the line end, so a break is inserted before it to carry it down.
					if (bottomPJChar.IndexOf (text [datacnt]) >= 0) {
						newwrt.Append ('\n');
						// 改行したので、再度文字列チェックが必要。ループで調査しないようにフラグを立てる
						overlooked = true;
					}
				}
			}
			// Characters Wrap inserted (the breaks) do not match text and are dropped here; only
			// breaks added by this loop survive into newwrt.
			if (wrapped [i] == text [datacnt]) {
				newwrt.Append (text [datacnt]);
				datacnt++;
			}
		}
		// The rebuilt text with hand-placed breaks becomes input to the next Wrap pass.
		text = newwrt.ToString ();
				
			
		}
		return text;
	}
	
	/// <summary>
	/// UILabel拡張メソッド　下つけ文字が下位行の先頭に来ないように改行する
	/// </summary>
	/// <param name="label"></param>
	/// <param name="text"></param>
	public static void SetJPText(this UILabel label, string text)
	{
		label.text = label.JPText(text);
	}
	
	
	/// <summary>
	// 指定オブジェクトより下層から再帰的に探索
	/// </summary>
	/// <returns>指定オブジェクトTransform</returns>
	/// <param name="tr">指定オブジェクト</param>
	/// <param name="name">オブジェクト名</param>
	private static Transform FindSub(Transform tr, string name){
		// Depth-first; returns the first match in child order, including tr itself.
		if (tr.name == name) {
			return tr;
		}
			
		foreach (Transform child in tr.transform) {
			Transform o = FindSub (child, name);
			if (o != null) {
				return o;
			}
		}
		return null;
	}
	
	/// <summary>
	/// 指定オブジェクトより下層から再帰的に探索
	/// </summary>
	/// <returns>指定オブジェクトTransform配列</returns>
	/// <param name="ts">指定オブジェクト</param>
	/// <param name="name">文字列指定</param>
	private static List<Transform> FindSubs(List<Transform> ts, string name){
		// Collects every match at any depth, including the listed transforms themselves, so a path
		// segment may match below several levels.
		List<Transform> outts = new List<Transform> ();
		foreach (Transform i in ts) {
			if (i.name == name) {
				outts.Add (i);
			}
			List<Transform> transList = new List<Transform>();
			foreach (Transform child in i.transform) {
				transList.Add (child);
			}
			if (transList.Count > 0) {
				List<Transform> sub = Util.FindSubs (transList, name);
				outts.AddRange (sub);
			}
		}
		return outts;
	}
	
	/// <summary>
	/// 指定オブジェクトより下層から再帰的に探索
	/// </summary>
	/// <returns>指定オブジェクト配列</returns>
	/// <param name="go">指定オブジェクト</param>
	/// <param name="name">"/"区切りの文字列指定</param>
	public static GameObject[] FindNames(this GameObject go, string name){
		List<Transform> tss = new List<Transform> ();
		tss.Add (go.transform);
		// Each "/" segment is searched anywhere below the previous matches, not only among direct
		// children; an empty result stops all later segments from matching.
		foreach (string i in name.Split('/')){
			tss = FindSubs (tss, i);
		}
		
		List<GameObject> ojbs = new List<GameObject> ();
		foreach (Transform t in tss){
			ojbs.Add (t.gameObject);
		}
		return ojbs.ToArray ();
	}
	
	/// <summary>
	/// 指定オブジェクトより下層から再帰的に探索
	/// </summary>
	/// <returns>指定オブジェクト</returns>
	/// <param name="go">指定オブジェクト</param>
	/// <param name="name">"/"区切りの文字列指定</param>
	public static GameObject FindName(this GameObject go, string name){
		// Returns the first match in depth-first order, or null when nothing matches.
		GameObject[] gos =  FindNames (go, name);
		if (gos.Length > 0) {
			return gos [0];
		} else {
			return null;
		}
	}
	
	/// <summary>
	/// UI中の指定オブジェクトより下層から再帰的に探索
	/// </summary>
	/// <returns>指定オブジェクト</returns>
	/// <param name="name">"/"区切りの文字列指定</param>
	public static GameObject UIFindName(string name){
		// Returns the first hit across all UI roots in UIRoot.list order.
		foreach (UIRoot rt in UIRoot.list) {
			GameObject o = rt.gameObject.FindName (name);
			if (o != null) {
				return o;
			}
		}
		return null;
	}
	
	
	
	
	
	/// <summary>
	/// obj とその子すべての T を有効・無効にする
	/// </summary>
	public static void SetComponentsEnable<T>(GameObject obj, bool enable) where T : Behaviour {
		foreach (var c in obj.GetComponentsInChildren<T>(true)) {
			c.enabled = enable;
		}
	}

	/// <summary>
	/// 指定階層下層から再帰的に任意の処理を呼び出す
	/// </summary>
	/// <param name="tf">処理させたいオブジェクトのTransform</param>
	/// <param name="ta">実行させたい処理</param>
	public static void HierarchyTraversal(Transform tf, Action<Transform> ta){
		ta (tf);
		foreach (Transform child in tf) {
			Util.HierarchyTraversal (child, ta);
		}
	}
	
	/// <summary>
	/// Clears the transform.
	/// </summary>
	/// <param name="obj">Object.</param>
	public static void clearTransform(GameObject obj)
	{
		obj.transform.localPosition = new Vector3(0f, 0f, 0f);
		obj.transform.localScale = new Vector3(1f, 1f, 1f);
		obj.transform.localRotation = Quaternion.identity;
	}
	
	/// <summary>
	/// Calculates the angle.
	/// </summary>
	/// <returns>The angle.</returns>
	/// <param name="v0">V0.</param>
	/// <param name="v1">V1.</param>
	public static float calcAngle(Vector2 v0, Vector2 v1)
	{
		v0.Normalize();
		v1.Normalize();
		float angle = Vector2.Angle(v0, v1);
		// The 2D cross product sign gives the turn direction: positive is counter-clockwise from
		// v0 to v1.
		float dir = v0.x * v1.y - v0.y * v1.x;
		angle *= Mathf.Sign(dir);
		
		return angle;
	}
	
	/// <summary>
	/// Calculates the angle and rot speed.
	/// </summary>
	/// <returns>The angle and rot speed.</returns>
	/// <param name="v0">V0.</param>
	/// <param name="v1">V1.</param>
	/// <param name="maxRotationSpeed">Max rotation speed.</param>
	public static float calcAngleAndRotSpeed(Vector2 v0, Vector2 v1, float maxRotationSpeed)
	{
		//正規化する
		v0.Normalize();
		v1.Normalize();
		
		//角度を求める
		float angle = Vector2.Angle(v0, v1);
		// Clamps the unsigned angle before applying the sign, so the result stays within plus or
		// minus maxRotationSpeed.
		angle = Mathf.Min(angle, maxRotationSpeed);
		
		//回転方向判定
		float dir = v0.x * v1.y - v0.y * v1.x;
		angle *= Mathf.Sign(dir);
		
		return angle;
	}
	
	/// <summary>
	/// Sets the layer.
	/// </summary>
	/// <param name="gO">G o.</param>
	/// <param name="mask">Mask.</param>
	public static void setLayer(GameObject gO, int mask)
	{
		gO.layer = mask;
		foreach(Transform child in gO.transform)
		{
			Util.setLayer(child.gameObject, mask);
		}
	}
	
	/// <summary>
	/// Sets the color.
	/// </summary>
	/// <param name="gO">G o.</param>
	/// <param name="col">Col.</param>
	public static void setColor(GameObject gO, Color col)
	{
		foreach(Renderer renderer in gO.GetComponentsInChildren<Renderer>()){
			if(renderer.material != null){
				renderer.material.color = col;
			}
		}
	}
	
	/// <summary>
	/// Gets the size of the bound.
	/// </summary>
	/// <returns>The bound size.</returns>
	/// <param name="gO">G o.</param>
	public static float getBoundSize(GameObject gO)
	{
		// Stays -1 when there are no renderers, so callers can tell an empty object from a
		// zero-size one.
		float radius = -1.0f;
		foreach(Renderer renderer in gO.GetComponentsInChildren<Renderer>())
		{
			float tmpRadius = renderer.bounds.extents.magnitude;
			if(tmpRadius > radius)
			{
				radius = tmpRadius;
			}
		}
		return radius;
	}
	
	/// <summary>
	/// Sets the renderer.
	/// </summary>
	/// <param name="gO">G o.</param>
	/// <param name="flag">If set to <c>true</c> flag.</param>
	public static void setRenderer(GameObject gO, bool flag)
	{
		foreach(Renderer renderer in gO.GetComponentsInChildren<Renderer>())
		{
			renderer.enabled = flag;
		}
	}
	
	/// <summary>
	/// Switchs the animations.
	/// </summary>
	/// <param name="gO">G o.</param>
	/// <param name="flag">If set to <c>true</c> flag.</param>
	public static void switchAnimations(GameObject gO, bool flag)
	{
		foreach(Animation animation in gO.GetComponentsInChildren<Animation>())
		{
			if(flag)
			{
				animation.Play();
			}
			else
			{
				animation.Stop();
			}
		}
	}
	
	/// <summary>
	/// Pauses the animations.
	/// </summary>
	/// <param name="aO">The alpha o.</param>
	/// <param name="flag">If set to <c>true</c> flag.</param>
	public static void pauseAnimations(Animation aO, bool flag)
	{
		float speed = 1.0f;
		if(flag)
		{
			// Pause is speed 0, and resume always restores speed 1, not any earlier speed.
			speed = 0.0f;
		}
		
		foreach(AnimationState s in aO)
		{
			s.speed = speed;
		}
		// Sample applies the current pose right away, so the frozen frame shows without waiting
		// for the next update.
		aO.Sample();
	}
	
	public static void pauseAnimations(GameObject gO, bool flag)
	{
		foreach(Animation animation in gO.GetComponentsInChildren<Animation>())
		{
			Util.pauseAnimations(animation, flag);
		}
	}
	
	/// <summary>
	/// Sets the speed animations.
	/// </summary>
	/// <param name="gO">G o.</param>
	/// <param name="speed">Speed.</param>
	public static void setSpeedAnimations(GameObject gO, float speed)
	{
		foreach(Animation animation in gO.GetComponentsInChildren<Animation>())
		{
			foreach(AnimationState s in animation)
			{
				s.speed = speed;
			}
			animation.Sample();
		}
	}
	
	/// <summary>
	/// Switchs the compornents.
	/// </summary>
	/// <param name="gO">G o.</param>
	/// <param name="flag">If set to <c>true</c> flag.</param>
	public static void switchCompornents(GameObject gO, bool flag)
	{
		MonoBehaviour[] compornents = gO.GetComponentsInChildren<MonoBehaviour>();
		
		foreach(MonoBehaviour c in compornents)
		{
			c.enabled = flag;
		}
	}
	
	/// <summary>
	/// Switchs the child compornents.
	/// </summary>
	/// <param name="gO">G o.</param>
	/// <param name="flag">If set to <c>true</c> flag.</param>
	public static void switchChildCompornents(GameObject gO, bool flag)
	{
		int count = gO.transform.childCount;
		
		for(int i = 0; i < count; i++)
		{
			Transform child = gO.transform.GetChild(i);
			
			// Disables components of children only; the object's own components keep their state.
			if(child.gameObject != null)
			{
				Util.switchCompornents(child.gameObject, flag);
			}
		}
	}

	/// <summary>
	/// The out parameter cannot be bound to Lua, so this method is hidden from it.
	/// </summary>
	[DoNotToLua]
	public static string[] csvToList(string csv, out List<string[]> fields)
	{
		// 先頭と最後の改行を削除しておいて、後にSplitする必要がなくなるように
		csv = csv.Trim(new char[]{'\r', '\n'});

		List<string> result = new List<string>();
		List<string> line = new List<string>();
		fields = new List<string[]>();
		
		int textlength = csv.Length;
		int s = 0;
		int e = 0;
		string field = string.Empty;
		
		while (true) {
			// Leading spaces and tabs are skipped, so a quote after them still opens a quoted
			// field.
			while (s < textlength && (csv[s] == ' ' || csv[s] == '\t'))
			{
				s++;
			}
			if (s < textlength && csv[s] == '"') {
				// "の場合は閉じている"を検索し、その直後が","か"\n"であれば終了
				// 先頭に今後ろの検索開始位置を入れておくことで、もう１回'で始まったかのチェックを省略している
				// 子の位置以前は既に探し終えてるとも言ってる。
				e = s;
				while(true) {
					// A doubled quote is an escaped quote, so the search continues past it; the
					// first single quote closes the field.
					e = csv.IndexOf('"', e + 1);
					if ((e + 1 >= textlength) || (csv[e + 1] != '"')) {
						break;
					}
					e++;
				}

				// ダブルクォーテーションのエスケープ
				field = csv.Substring(s, e - s + 1);
				// Strips the outer quotes and turns each doubled quote into one; e.g. "a""b" gives
				// a"b.
				field = field.Substring (1, field.Length - 2).Replace ("\"\"", "\"");

				e++;
				// Anything after the closing quote up to the next comma or newline is discarded.
				while (e < textlength && csv[e] != ',' && csv[e] != '\n') {
					e++;
				}
			} else {
				// ではない場合は確実に","か"\n"で終了する
				e = s;
				while (e < textlength && csv[e] != ',' && csv[e] != '\n') {
					e++;
				}
				field = csv.Substring(s, e - s);
				// 末尾の空白を削除
				field = field.TrimEnd(new char[0]);
			}

			// ### 配列にフィールドを格納

			line.Add (field);

			// A newline or the end of the input closes the current record.
			if (e >= textlength || csv [e] == '\n') {
				// 1行分格納完了
				fields.Add (line.ToArray ());

				// 行のフィールドを","で連結して別に保存しておく
				string data0 = line[0];
				for (int i = 1; i < line.Count; i++) {
					// Each record is also kept joined by commas; quoted fields that held commas
					// lose their quoting, so this string is not always reparseable.
					data0 += "," + line[i];
				}
				result.Add (data0);

				// ここに来たらデータ行終了
				line = new List<string>();

				// データ文字の終端だった場合はすべてを使いきったので終了
				if(e >= textlength) {
					// The input was trimmed of leading and trailing newlines, so an empty input
					// still yields one record with one empty field.
					return result.ToArray ();
				}
			}
			
			// CSV走査位置
			s = e + 1;
		}
	}
	
}
