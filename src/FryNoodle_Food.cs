/*
 * A draggable ingredient that, when released on its hit target, snaps beside that target, plays
 * its sound and any animation or particles, spawns the prefObjs and posts ADD_SOY. With
 * destroyOnDest set, the spawning and the notification happen at once and the object destroys
 * itself. Otherwise they are passed as a callback to WaitToDoSomething with waitTime, and the
 * object stays where it was placed. The finger hint shown at Start is closed on release.
 */
using DG.Tweening;
using UnityEngine;

public class FryNoodle_Food : Common_Item
{
    public string audioName = "加粉末";
    public bool destroyOnDest;
    public Vector2 offset;

    public Animation animationPull;
    public ParticleSystem ps;

    public GameObject[] prefObjs;
    /// <summary>
    /// Parallel to prefObjs: entry i is the world position given to the instance of prefObjs[i], so
    /// this array needs at least as many entries.
    /// </summary>
    public Vector2[] createPoses;
    public float waitTime = 0.8f;

    private void Start()
    {
        originPos = transform.position;
        state = State.idle;
        Singleton<Finger_Tips>.Instance.ShowFinger(transform.position, Vector2.zero, 1f, true);
    }

    public override void TouchUpOnHit()
    {
        Singleton<Finger_Tips>.Instance.CloseFinger();
        Singleton<AudioManager>.Instance.PlayEffect(audioName, false);
        if (animationPull != null)
        {
            animationPull.Play();
        }
        if (ps != null)
        {
            ps.Play();
        }
        // The snap point is the hit object's position plus offset, taken in 2D so z is dropped.
        transform.position = (Vector2)objHit.transform.position + offset;
        if (destroyOnDest)
        {
            for (int i = 0; i < prefObjs.Length; i++)
            {
                GameObject go = Instantiate(prefObjs[i]);
                go.transform.position = createPoses[i];
            }

            ChineseFoodNotificationCenter.GetInstance().PostNotification(new NotifyEvent("ADD_SOY", gameObject));
            DestroyObject(gameObject);
        }
        else
        {
            Singleton<WaitToDoSomething>.Instance.DoThis(waitTime, () => 
            {
                for (int i = 0; i < prefObjs.Length; i++)
                {
                    GameObject go = Instantiate(prefObjs[i]);
                    go.transform.position = createPoses[i];
                }

                ChineseFoodNotificationCenter.GetInstance().PostNotification(new NotifyEvent("ADD_SOY", gameObject));
            });
        }

        state = State.wait;
    }
}
