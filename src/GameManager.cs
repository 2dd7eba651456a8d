/*
 * Drives what happens after a mini-game ends. On a GAME_FINISHED notification it loads the
 * selected dish, then either shows the result panel at once (phase 0) or first zooms the main
 * camera in and plays particles and a sound. ShowWhole advances the dish's phase against the
 * matching ScrollDishData entry and schedules loading either that phase's game scene or, once
 * every phase is done, the restaurant scene. The pending load is kept in coroutine and reads
 * sceneName when it fires, so Close and EnterNextPhaseNow can cancel it or make it happen sooner.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DragonBones;

[System.Serializable]
public class ScrollPhaseData
{
    public string animationName;
    public string gameName;
}
[System.Serializable]
public class ScrollDishData
{
    public string dishName;
    public ScrollPhaseData[] phaseData;
}

public class GameManager : Singleton<GameManager>
{
    public Image img;
    public ParticleSystem[] particleSystems;
    public GameObject objWhole;
    public GameObject objCloseBtn;
    public GameObject objGo;
    public UnityArmatureComponent scroll;
    public ScrollDishData[] scrollDishData;

    /// <summary>
    /// Entry of scrollDishData whose dishName matches the current dish; set in ShowWhole.
    /// </summary>
    private ScrollDishData curDishData;
    private Dish dish;
    private Coroutine coroutine;
    private string sceneName;
    /// <summary>
    /// Set by GameFinished for phases after the first; while true, Update shrinks the camera each
    /// frame.
    /// </summary>
    private bool showPs;

    public string effectName = "完成";

    private void Start()
    {
        scroll.AddEventListener(EventObject.COMPLETE, FinishedAnimation);
        foreach (var item in particleSystems)
        {
            item.Stop();
        }
        ChineseFoodNotificationCenter.GetInstance().RegisterObserver("GAME_FINISHED", GameFinished);
    }

    private void OnDestroy()
    {
        ChineseFoodNotificationCenter.GetInstance().RemoveObserver("GAME_FINISHED", GameFinished);
    }

    void Update()
    {
        if (showPs)
        {
            Camera cam = Camera.main;
            // Orthographic size falls by one unit per second, so starting from 5.5 it reaches the
            // 4.5 threshold after about one second.
            cam.orthographicSize -= Time.deltaTime;

            // Clearing showPs first makes the particles, sound and ShowWhole fire only once per
            // finish.
            if (cam.orthographicSize <= 4.5f)
            {
                showPs = false;
                foreach (var item in particleSystems)
                {
                    item.Play();
                }

                Singleton<AudioManager>.Instance.PlayEffect(effectName, false);
                StartCoroutine( ShowWhole(1.5f));
            }            
        }
    }
    public void Close()
    {
        if (coroutine != null)
        {
            StopCoroutine(coroutine);           
        }
        Singleton<AudioManager>.Instance.PlayEffect("按钮", false);
        Singleton<DataManager>.Instance.InitDish();
        objWhole.SetActive(false);
    }

    private IEnumerator ShowWhole(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        objWhole.SetActive(true);

        //get current phase data
        foreach (var item in scrollDishData)
        {
            if (item.dishName == dish.name)
            {
                curDishData = item;
                Debug.Log("找到" + dish.name + "阶段" + dish.curPhase);
                break;
            }
        }

        if (dish.curPhase == 0)
        {
            objCloseBtn.SetActive(true);
        }
        else
        {
            objCloseBtn.SetActive(false);
        }

        if (dish.curPhase == 0 || dish.curPhase == 2)
        {
            Debug.Log("当前步骤是" + dish.curPhase);
            Singleton<UI_ShowAd>.Instance.Show(false);
        }

        // After this increment, phase numbers are one-based indexes into phaseData: phase 0
        // becomes 1 and selects phaseData[0].
        dish.curPhase++;

        // With three phases, curPhase 3 becomes 4, exceeds the length and is clamped back to 3,
        // which marks the dish finished and heads to the restaurant scene.
        if (dish.curPhase > curDishData.phaseData.Length)
        {
            dish.curPhase = curDishData.phaseData.Length;
            img.enabled = false;
            Singleton<DataManager>.Instance.SaveGameState(GameState.onGameFinished);
            Debug.Log("全部阶段完成，2秒后返回餐馆上菜");
            scroll.gameObject.SetActive(false);
            sceneName = "餐馆内部";
            coroutine = StartCoroutine(WaitSomeTime(2));
        }
        else
        {
            img.enabled = true;
            Singleton<DataManager>.Instance.SaveGameState(GameState.onGame);
            // The scene name is stored rather than passed, so WaitSomeTime and EnterNextPhaseNow
            // load whichever scene was chosen last.
            sceneName = curDishData.phaseData[dish.curPhase - 1].gameName;
            scroll.animation.Play(curDishData.phaseData[dish.curPhase - 1].animationName, 1);
            Debug.Log("开始倒计时3秒加载下一个场景");
            coroutine = StartCoroutine(WaitSomeTime(3));
        }

        if (SceneManager.GetActiveScene().name == "寿司摆盘")
        {
            Debug.Log("将寿司放回盘内");
            Singleton<SushiContainers>.Instance.ReadyToBeEat();
        }

        Singleton<DataManager>.Instance.UpdateDishData(dish);
    }


    private void GameFinished(NotifyEvent evt)
    {
        Debug.Log("开始获取当前菜式");
        dish = Singleton<DataManager>.Instance.GetDishData(Singleton<DataManager>.Instance.GetGameData().selectDishName);
        Debug.Log("当前菜式" + dish.name);

        // Phase 0 skips the timer and the camera zoom and shows the panel immediately.
        if (dish.curPhase == 0)
        {
            showPs = false;
            StartCoroutine(ShowWhole(0));
        }
        else
        {
            Singleton<SushiMakeTimer>.Instance.RecordTime();
            Singleton<SushiMakeTimer>.Instance.StopTimer();
            showPs = true;
        }

    }

    private IEnumerator WaitSomeTime(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        Singleton<SceneLoader>.Instance.LoadScene(sceneName, true, true);
    }

    private void FinishedAnimation(string type, EventObject eventObj)
    {
        switch (type)
        {
            case EventObject.COMPLETE:
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Replaces any pending delayed load with one of zero seconds, so sceneName must already have
    /// been set by ShowWhole.
    /// </summary>
    public void EnterNextPhaseNow()
    {
        Singleton<AudioManager>.Instance.PlayEffect("通用动作1", false);
        if (coroutine != null)
        {
            StopCoroutine(coroutine);
        }
        Debug.Log("开始加载下一个场景");
        coroutine = StartCoroutine(WaitSomeTime(0));
    }
}
