/*
 * Drives the pan's visuals from notifications: OPEN_FIRE loops the Cook animation, CLOSE_FIRE
 * stops it, and ADD_JELLY starts fading a material from transparent to opaque in Update. Awake
 * makes the material fully transparent and registers the observers, which OnDestroy removes. Start
 * also starts the make timer and shows the scene.
 */
using DragonBones;
using UnityEngine;

public class CookSoyBean_Pan : MonoBehaviour
{
    public UnityArmatureComponent bonePan;
    public UnityArmatureComponent boneJelly;
    public Material mat;
    bool showMat;
    void Awake()
    {
        ChineseFoodNotificationCenter.GetInstance().RegisterObserver("OPEN_FIRE", Cook);
        ChineseFoodNotificationCenter.GetInstance().RegisterObserver("CLOSE_FIRE", Idle);
        ChineseFoodNotificationCenter.GetInstance().RegisterObserver("ADD_JELLY", AddJelly);
        mat.color = new Color(1,1,1,0);
    }

    void Start()
    {
        Singleton<SushiMakeTimer>.Instance.StartTimer();
        Singleton<SceneLoader>.Instance.ShowScene();
    }

    void OnDestroy()
    {
        ChineseFoodNotificationCenter.GetInstance().RemoveObserver("OPEN_FIRE", Cook);
        ChineseFoodNotificationCenter.GetInstance().RemoveObserver("ADD_JELLY", AddJelly);
        ChineseFoodNotificationCenter.GetInstance().RemoveObserver("CLOSE_FIRE", Idle);

    }

    void Update()
    {
        if (showMat)
        {
            var tempColor = mat.color;
            // Alpha rises by one per second, so a fade from 0 takes about one second; it is
            // clamped at 1, and the fade stops once it gets there.
            tempColor.a += Time.deltaTime;
            tempColor.a = tempColor.a > 1 ? 1 : tempColor.a;
            mat.color = tempColor;
            if (tempColor.a >= 1)
            {
                showMat = false;
            }
        }
    }
    void Cook(NotifyEvent evt)
    {
        bonePan.animation.Play("Cook", 0);
    }
    private void Idle(NotifyEvent evt)
    {
        bonePan.animation.Stop(null);
    }
    private void AddJelly(NotifyEvent evt)
    {
        showMat = true;
    }


}
