/*
 * Reacts to two notifications. OPEN_FIRE, accepted only from idle, shows objBanButton and a touch
 * tip and starts fading sr in; when its alpha reaches 1, it turns on objShader and hides sr.
 * FOG_REMOVE destroys objShader and hides the button. Observers are added in Awake and removed in
 * OnDestroy.
 */
using UnityEngine;

public class SteamDumpling_Camera : MonoBehaviour
{
    public GameObject objBanButton;
    public GameObject objShader;
    public SpriteRenderer sr;
    private State state;

    private bool isOpen;

    enum State
    {
        idle,
        open,
        wait,
    }

    void Awake()
    {
        ChineseFoodNotificationCenter.GetInstance().RegisterObserver("OPEN_FIRE", BiggerCamera);
        ChineseFoodNotificationCenter.GetInstance().RegisterObserver("FOG_REMOVE", Continue);
    }

    private void OnDestroy()
    {
        ChineseFoodNotificationCenter.GetInstance().RemoveObserver("OPEN_FIRE", BiggerCamera);
        ChineseFoodNotificationCenter.GetInstance().RemoveObserver("FOG_REMOVE", Continue);
    }

    // Update is called once per frame
    void Update()
    {
        switch (state)
        {
            case State.open:
                Color c = sr.color;
                // Alpha rises by one per second, so from 0 the fade takes about a second. The
                // state then becomes wait, so later OPEN_FIRE events are ignored.
                c.a += Time.deltaTime;
                sr.color = c;
                if (sr.color.a >= 1)
                {
                    objShader.SetActive(true);
                    sr.enabled = false;
                    state = State.wait;
                }
                break;
        }
    }

    void BiggerCamera(NotifyEvent evt)
    {
        if (state != State.idle)
        {
            return;
        }
        objBanButton.SetActive(true);
        state = State.open;
        Singleton<Tips_Touch>.Instance.Show(Vector2.zero, MoveType.rotateRight);
    }

    void Continue(NotifyEvent evt)
    {
        GameObject.DestroyObject(objShader);
        objBanButton.SetActive(false);
    }
}
