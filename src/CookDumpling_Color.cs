/*
 * Fades a cooked-colour overlay in as cooking progresses and animates it while the fire is on.
 * Start shows display 0 of the armature slot named after mr and makes its material fully
 * transparent. Update then sets the alpha each frame to the 0-to-1 fraction from
 * CookDumpling_WorkProgress. OPEN_FIRE loops "Cook" (play count 0) and CLOSE_FIRE stops the
 * animation.
 */
using DragonBones;
using UnityEngine;

public class CookDumpling_Color : MonoBehaviour
{
    public UnityArmatureComponent bone;
    public MeshRenderer mr;

    private void Awake()
    {
        ChineseFoodNotificationCenter.GetInstance().RegisterObserver("OPEN_FIRE", Cook);
        ChineseFoodNotificationCenter.GetInstance().RegisterObserver("CLOSE_FIRE", Idle);
    }

    private void OnDestroy()
    {
        ChineseFoodNotificationCenter.GetInstance().RemoveObserver("OPEN_FIRE", Cook);
        ChineseFoodNotificationCenter.GetInstance().RemoveObserver("CLOSE_FIRE", Idle);
    }

    // Use this for initialization
    void Start () {
        bone.armature.GetSlot(mr.name).displayIndex = 0;
        mr.material.color = new Color(1, 1, 1, 0);

    }

    // Update is called once per frame
    void Update () {
        Color color = mr.material.color;
        color.a = CookDumpling_WorkProgress.Instance.GetProgress();
        mr.material.color = color;
    }

    private void Cook(NotifyEvent evt)
    {
        bone.animation.Play("Cook", 0);
    }

    private void Idle(NotifyEvent evt)
    {
        bone.animation.Stop(null);
    }
}
