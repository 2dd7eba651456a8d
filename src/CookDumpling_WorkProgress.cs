using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Describes one pause point: the progress where cooking stops, the fireSize required, the obj
/// marker shown on the bar, and an optional prefSoy spawned at the pause.
/// </summary>
[System.Serializable]
public class CookDumplingPhaseData
{
    public GameObject obj;
    public GameObject prefSoy;
    public int fireSize;
    public float progress;
}

/// <summary>
/// Maps a fire level to the hint sprite shown when that level is requested.
/// </summary>
[System.Serializable]
public class FireTipsSprite
{
    public int fireSize;
    public Sprite sprite;
}

/// <summary>
/// Runs the cooking timeline: the progress bar fills over time and pauses at each phase point until
/// the player sets the required fire level. A phase with prefSoy also needs ADD_SOY. The state
/// becomes idle once SetupDumpling counts every item placed, cooking after OpenFire, wait at each
/// phase point, and disable once the level matches. FinishedCurPhase then advances index, resumes
/// cooking and posts COOK_PHASE_FINISHED. After the last phase, progress runs to maxProgress, and
/// CLOSE_FIRE and GAME_FINISHED are posted.
/// </summary>
public class CookDumpling_WorkProgress : Singleton<CookDumpling_WorkProgress> {

    enum State
    {
        disable,
        idle,
        cooking,
        wait,
        finished
    }

    /// <summary>
    /// Counts the items still to be placed. At 0, Start skips placement and goes straight to idle.
    /// </summary>
    public int dumplingCount = 4;

    public Image img;
    public float maxProgress;
    public float cookSpeed = 1;
    public GameObject objTips;
    public Text textFireSize;
    public Image imgTips;
    public bool IsPlayAudioEffect;
    public CookDumplingPhaseData[] phaseData;
    public FireTipsSprite[] tipsSprite;
    private bool isAddSoy;
    private bool isFireRight;
    /// <summary>
    /// Starts as disable (the enum default), so nothing advances until placement is done.
    /// </summary>
    private State state;

    private float curProgress;
    private int index;
    /// <summary>
    /// Holds the last cropped bar sprite so it can be destroyed when it is replaced.
    /// </summary>
    private Sprite madeSprite;

    private bool _isOpenFire;
    // Use this for initialization
    void Start()
    {
        ResetTexture();
        for (int i = 0; i < phaseData.Length; i++)
        {
            Vector2 pos = phaseData[i].obj.transform.localPosition;
            // Maps each phase point from -0.5 to 0.5 of the bar width around its centre. With
            // maxProgress 10 and width 400, progress 5 gives x 0 and progress 2.5 gives x -100.
            pos.x = (phaseData[i].progress / maxProgress - 0.5f) * img.sprite.texture.width;
            phaseData[i].obj.transform.localPosition = pos;
        }
        ChineseFoodNotificationCenter.GetInstance().RegisterObserver("ADD_SOY", AddSoy);
        if (dumplingCount == 0)
        {
            ChineseFoodNotificationCenter.GetInstance().PostNotification(new NotifyEvent("SETUP_DUMPLING_COMPLETED", gameObject));
            state = State.idle;
            GameObject objSwitch = GameObject.Find("开关");
            if (objSwitch != null)
            {
                Tips_Touch.Instance.ShowClick(objSwitch.transform.position + Vector3.up);
            }
        }
        SushiMakeTimer.Instance.StartTimer();
        SceneLoader.Instance.ShowScene();
    }

    private void OnDestroy()
    {
        ChineseFoodNotificationCenter.GetInstance().RemoveObserver("ADD_SOY", AddSoy);
    }

    private void AddSoy(NotifyEvent evt)
    {
        // If the fire was already right, the phase ends here. Otherwise FireSize ends it once the
        // level matches, because isAddSoy stays set.
        isAddSoy = true;

        // The sender of ADD_SOY is destroyed one second after it arrives.
        Singleton<WaitToDoSomething>.Instance.DoThis(1, () =>
        {
            DestroyObject((GameObject)evt.Sender);
            
        });
       
        if (isFireRight)
        {
            FinishedCurPhase();
        }
    }

    // Update is called once per frame
    void Update () {
        switch (state)
        {
            case State.cooking:
                UpdateCooking();
                break;
          
        }
	}

    private void UpdateCooking()
    {
        curProgress += Time.deltaTime*cookSpeed;
        curProgress = curProgress > maxProgress ? maxProgress : curProgress;
        ResetTexture();

        //还有时机点
        if (index < phaseData.Length)
        {
            CookDumplingPhaseData data = phaseData[index];
            if (curProgress >= data.progress)
            {
                Debug.Log("等待调节火" + data.fireSize);
                objTips.SetActive(true);
                textFireSize.text = data.fireSize.ToString();
                // The target number is written into the text but kept hidden.
                textFireSize.gameObject.SetActive(false);
                state = State.wait;
                
                foreach (var tips in tipsSprite)
                {
                    if (tips.fireSize == data.fireSize)
                    {
                        imgTips.sprite = tips.sprite;
                        
                        imgTips.SetNativeSize();
                        break;
                    }
                }
                // The finger goes to the lower point (y -2) when the level must drop, and to the
                // upper point (y 2) otherwise.
                if (CookDumpling_FireProgress.Instance.GetFireSize() > data.fireSize)
                {
                    Tips_Touch.Instance.ShowStaticFinger(new Vector2(5.1f, -2), Vector2.zero, 0);
                }
                else
                {
                    Tips_Touch.Instance.ShowStaticFinger(new Vector2(5.1f, 2), Vector2.zero, 0);
                }
                // The current level is checked at once, so if it already matches, the wait ends
                // without player input.
                FireSize(CookDumpling_FireProgress.Instance.GetFireSize());
                if (data.prefSoy != null)
                {
                    Instantiate(data.prefSoy);
                }
            }
        }
        //没有后续时机点，做完了
        else if(curProgress >= maxProgress)
        {
          
            Debug.Log("完成煎饺子");
            state = State.finished;
            ChineseFoodNotificationCenter.GetInstance().PostNotification(new NotifyEvent("CLOSE_FIRE", gameObject));
            ChineseFoodNotificationCenter.GetInstance().PostNotification(new NotifyEvent("GAME_FINISHED", gameObject));
            if (IsPlayAudioEffect)
            {
                Debug.Log("停止煎的音效");
                AudioManager.Instance.StopEffect("煎");
            }
           
        }
    }

    public void SetupDumpling()
    {
        dumplingCount--;
        // Uses <= 0 so the count also ends placement if it starts at zero or goes below.
        if (dumplingCount <= 0)
        {
            ChineseFoodNotificationCenter.GetInstance().PostNotification(new NotifyEvent("SETUP_DUMPLING_COMPLETED", gameObject));
            state = State.idle;
            GameObject objSwitch = GameObject.Find("开关");
            if (objSwitch != null)
            {
                Tips_Touch.Instance.ShowClick(objSwitch.transform.position + Vector3.up);
            }
        }
    }

    public void OpenFire()
    {
        AudioManager.Instance.PlayEffect("按钮", false);
        // The looping fry sound starts on the first press, even before state allows cooking, and
        // _isOpenFire keeps it from starting twice.
        if (IsPlayAudioEffect && !_isOpenFire)
        {
            Debug.Log("煎东西音效");
            AudioManager.Instance.PlayEffect("煎", true);
            _isOpenFire = true;
        }
        // Cooking starts only from idle, so presses before placement ends or during cooking do
        // nothing more.
        if (state != State.idle)
        {
            return;
        }

        state = State.cooking;
        Tips_Touch.Instance.Close();
        ChineseFoodNotificationCenter.GetInstance().PostNotification(new NotifyEvent("OPEN_FIRE", gameObject));
    }

    public float GetProgress()
    {
        // Returns a 0-to-1 fraction that other scripts use as alpha.
        return curProgress / maxProgress;
    }

    public bool IsWait()
    {
        return state == State.wait;
    }

    /// <summary>
    /// Requires index &lt; phaseData.Length. Callers only reach this during a wait, when a phase is
    /// current.
    /// </summary>
    public void FireSize(float fireSize)
    {
        CookDumplingPhaseData data = phaseData[index];
        if(fireSize == data.fireSize)
        {
            objTips.SetActive(false);
            Tips_Touch.Instance.Close();
            isFireRight = true;
            // A mismatched level leaves the state at wait so the player can keep adjusting. A
            // match stops progress until FinishedCurPhase runs.
            state = State.disable;
            //没有加酱，加了酱的火
            if(data.prefSoy == null)
            {
                FinishedCurPhase();
            }
            else if (isAddSoy)
            {
                FinishedCurPhase();
            }
        }
    }

    private void FinishedCurPhase()
    {
        // Both flags are cleared so the next phase needs its own fire match and sauce.
        isAddSoy = false;
        isFireRight = false;
        index++;
        state = State.cooking;
        ChineseFoodNotificationCenter.GetInstance().PostNotification(new NotifyEvent("COOK_PHASE_FINISHED", gameObject));

        AudioManager.Instance.PlayEffect("闪亮1", false);
    }

    private void ResetTexture()
    {
        Texture2D texture = img.sprite.texture;
        // The bar width is proportional to progress, so progress 0 gives width 0, which is then
        // raised to 1.
        float width = texture.width * curProgress / maxProgress;
        float height = texture.height;

        width = width <= 0 ? 1 : width;
        width = width >= texture.width ? texture.width : width; 
        Sprite sprite = Sprite.Create(texture, new Rect(0, 0, width, height), Vector2.one * 0.5f);
        // This runs every cooking frame, so each replaced sprite is destroyed here rather than
        // left behind.
        if (madeSprite != null) Destroy(madeSprite);
        madeSprite = sprite;
        img.sprite = sprite;
        img.SetNativeSize();
    }
}
