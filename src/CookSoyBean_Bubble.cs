/*
 * A bubble that plays "Grow" once when it appears. Scoop plays "Scoop" once, and after that
 * animation's length it posts REMOVE_BUBBLE with itself as sender and destroys itself.
 */
using DragonBones;
using UnityEngine;

public class CookSoyBean_Bubble : MonoBehaviour {

    private UnityArmatureComponent bone;
    private DragonBones.AnimationState animationState;

    // Use this for initialization
    void Start () {
        bone = GetComponent<UnityArmatureComponent>();
        bone.animation.Play("Grow", 1);
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void Scoop()
    {
        animationState = bone.animation.Play("Scoop", 1);

        // Using the animation's totalTime as the delay makes the notification follow the visible
        // end of the scoop.
        Singleton<WaitToDoSomething>.Instance.DoThis(animationState.totalTime, () =>
        {
            ChineseFoodNotificationCenter.GetInstance().PostNotification(new NotifyEvent("REMOVE_BUBBLE", gameObject));
            DestroyObject(gameObject);
        });
    }
}
