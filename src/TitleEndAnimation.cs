/*
 * Watches the Animation on its object. When it is not playing, the script sets IsAnimationEnd and
 * runs "Title." plus functionName, such as "Title.Next", on the TitleManager object if that
 * function exists. Without IsFunctionNoOverlap, this repeats every frame after the animation
 * stops.
 */
using UnityEngine;

public class TitleEndAnimation : MonoBehaviour
{
    public string functionName = null;
    public bool IsFunctionNoOverlap = false;
    
    public bool IsAnimationEnd
    {
        get; private set;
    }
    
    private void Awake()
    {
        IsAnimationEnd = false;
    }
    
    private void Update()
    {
        if ( IsFunctionNoOverlap && IsAnimationEnd )
        {
            return;
        }

        Animation animation = GetComponent<Animation>();
        if ( animation != null && animation.isPlaying == false )
        {
            IsAnimationEnd = true;
            
            string fullName = string.Format("Title.{0}", functionName);
            if (ScriptMachine.Instance.HasFunction(fullName))
                ScriptMachine.Instance.Execute(fullName, TitleManager.Instance.gameObject);
        }
    }
}
