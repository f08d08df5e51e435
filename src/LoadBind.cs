/*
 * Shows its object while Managers binds the remaining data asynchronously: BindAsync activates it
 * and starts the bind, whose callback sets isBinding. Start hides the object at first. Once
 * isBinding is true, Update starts a 0.3-second slide toward the right screen edge and deactivates
 * the object.
 */
using UnityEngine;

public class LoadBind : SingletonMonoBehaviour<LoadBind>
{
    private bool isBinding = false;
    
    public bool IsBinding { get {return this.isBinding;} }

    void Start()
    {
        this.isBinding = false;
        this.gameObject.SetActive(false);
    }

    void Update()
    {
        if (this.isBinding) {
            TweenPosition tween = TweenPosition.Begin(this.gameObject, 0.3f, new Vector3(UnityEngine.Screen.width, transform.position.y, 0));
            EventDelegate.Set(tween.onFinished, this.Disable);
            this.gameObject.SetActive(false);
        }
    }

    public void Disable() {
        this.gameObject.SetActive(false);
    }

    public void BindAsync() {
        gameObject.SetActive(true);
        Managers.Instance.BindForRestAsync(() => {
            this.isBinding = true;
        });
    }
}
