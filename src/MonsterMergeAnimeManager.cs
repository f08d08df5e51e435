/*
 * Public callbacks for the merge animation, which play sounds or forward to the MergePlayManager
 * on the parent object. Most of them do nothing when the home monster manager reports a
 * limit-break merge. PlaySE_Result instead delays the result sound by 2.2 seconds in that case.
 * AnimateResultMonster and StartLevelupAnime forward whatever the merge kind.
 */
using UnityEngine;

public class MonsterMergeAnimeManager : MonoBehaviour {

    /// <summary>
    /// StartAnime直後の処理へ
    /// </summary>
    public void RotateFeedInit()
    {
        // A limit-break merge plays no collision sound at this point.
        if(MonoSingleton<HomeManager>.instance._monsterManager.IsLimitBreakMerge)
        {
            return;
        }

        // 現在合成元が吸収される時の音を再生中のため
        SoundManager.PlaySE("mergecollision");
    }

    /// <summary>
    /// RotateFeed直後の処理へ
    /// </summary>
    public void RotateFeed()
    {
        if(MonoSingleton<HomeManager>.instance._monsterManager.IsLimitBreakMerge)
        {
            return;
        }

        // A MergePlayManager must be present on the parent object.
        gameObject.transform.parent.gameObject.GetComponent<MergePlayManager>().SetRotateFeed();
    }

    /// <summary>
    /// 合成後のモンスターのアニメーションのみ行う(他の処理は停止させている)
    /// </summary>
    public void AnimateResultMonster()
    {
        gameObject.transform.parent.gameObject.GetComponent<MergePlayManager>().SetAnimateResultMonster();
    }

    /// <summary>
    /// element_a_upStop のときにプレイされるSE
    /// </summary>
    public void PlaySE_BaseUpStop()
    {
        if(MonoSingleton<HomeManager>.instance._monsterManager.IsLimitBreakMerge)
        {
            return;
        }

        SoundManager.PlaySE("item_wall");
    }
    
    /// <summary>
    /// 吸収時のSE
    /// </summary>
    public void PlaySE_Collision()
    {
        if(MonoSingleton<HomeManager>.instance._monsterManager.IsLimitBreakMerge)
        {
            return;
        }

        SoundManager.PlaySE("mergecollision");
    }

    /// <summary>
    /// 合成が終わった時点で再生されるSE
    /// </summary>
    public void PlaySE_Result()
    {
        if(MonoSingleton<HomeManager>.instance._monsterManager.IsLimitBreakMerge)
        {
            // Invoke finds the method by its name string, so renaming playSE_result would silently
            // drop the delayed sound.
            Invoke("playSE_result", 2.2f);
        }else{
            SoundManager.PlaySE("mergeresult");
        }

    }
    
    /// <summary>
    /// ゲージのアニメーション開始
    /// </summary>
    public void StartLevelupAnime()
    {
        // Unlike the sound callbacks, this is not skipped for a limit-break merge.
        gameObject.transform.parent.gameObject.GetComponent<MergePlayManager>().StartGauge();
    }
    
        
    private void playSE_result()
    {
        SoundManager.PlaySE("mergeresult");
    }
}
