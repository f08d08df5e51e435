/*
 * Handles a tap on one title-asset child, passed on by TitleManager.OnTouched: each enabled check
 * blocks the tap until binding is ready, the script has set play ready, or the end animation has
 * finished, and a tap that passes calls the Lua function Title.functionName.
 */
using UnityEngine;

public class TitleTouchAnimation : MonoBehaviour {
    public bool IsCheckBindReady = false;
    public bool IsCheckPlayReady = false;
    public bool IsCheckEndAnimation = false;
    
    public string functionName = string.Empty;

    public void Touched() {
        if ( IsCheckBindReady && TitleManager.Instance.IsBindReady == false ) {
            return;
        }
        if ( IsCheckPlayReady && TitleManager.Instance.IsPlayReady == false ) {
            return;
        }
        if ( IsCheckEndAnimation ) {
            // エンドアニメーションコンポーネントがあれば返答するまで処理は返さない
            TitleEndAnimation endAnime = base.GetComponent<TitleEndAnimation>();
            if ( endAnime != null && endAnime.IsAnimationEnd == false ) {
                // 実行中なので終了まで待つ
                return;
            }
        }
        if ( functionName != string.Empty ) {
            // アニメーションコンポーネントがある
            Animation animation = base.GetComponent<Animation>();
            // The function is called only when this object also has an Animation component and the
            // script defines it.
            if ( animation != null ) {
                // ボタン押しを実行する
                string executeName = string.Format("Title.{0}",functionName);
                if ( ScriptMachine.Instance.HasFunction(executeName) ) {
                    ScriptMachine.Instance.Execute(executeName, new object[] { TitleManager.Instance.gameObject } );
                }
            }
        }
    }
}
