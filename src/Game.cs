/*
 * Runs a pill-launching mini game. Awake loads the saved level prefab, and each Update drives a
 * state machine: wait picks a needle load animation, immobile waits for a click on the needle's
 * collider, moving turns hold time into draw progress and camera zoom, and shoot plays the release
 * and spawns a pill. Remaining chances, stars and the level number live in PlayerPrefs and are
 * shared with Pill, which also changes gameState through the static instance. Setting isWin to
 * true makes the next Update report success and save the next level.
 */
using UnityEngine;
using UnityEngine.UI;
using DragonBones;

/// <summary>
/// disable makes Update skip all input; Pill sets wait after a miss so a new load begins.
/// </summary>
public enum SmallGameState
{
    wait,
    immobile,
    moving,
    shoot,
    disable

}
public class Game : MonoBehaviour {
    //ui
    public LayerMask mask;
    public GameObject replayPopup;
    public GameObject pillPrefab;
    public UnityEngine.Transform pillBornPos;//新建药丸位置
    /// <summary>
    /// Starts disabled, so no load or input happens until something sets wait.
    /// </summary>
    public SmallGameState gameState = SmallGameState.disable;
    public int basicChances = 3;//基础次数
    /// <summary>
    /// UpdateWait plays Load1 when this is 1 and Load2 when it is 2, incrementing each time; from 3
    /// on it stays on Load3.
    /// </summary>
    public int shootOutNum = 1;//已发射次数

    private float touchTime;
    /// <summary>
    /// Last hold duration, read by Pill for launch speed and by PowerSlider for the bar; a release
    /// leaves it set, and only a win zeroes it here.
    /// </summary>
    public float realTouchTime = 0;
    /// <summary>
    /// Seconds of holding that give a full draw; holding longer keeps the draw at 100%.
    /// </summary>
    public float targetTime = 2.5f;
    public BoxCollider2D boxCollider2D;


    public UnityArmatureComponent needleAnim;
    private bool canTouch = false; 
    private DragonBones.AnimationState needleAnimState;
    private float movingAnimPercentage;
    private float shootingAnimPercentage;

    public int nowLevel = 1;
    public bool isReplay = false;
   
    public int starNum = 0;
    public Text starNumText;
    private GameObject lastLevelObj;
    private GameObject curLevelObj;
    public bool isWin  = false;

    public bool destinationCanMove = false;
 
    public GameObject rightWall;

    public Text nowLevelText;
    public Text chanceText;

    public GameObject camera;
    public float mass;

    public GameObject effect1;
    public GameObject effect2;

    [SerializeField] private UnityEngine.Transform _parent;
    [SerializeField] private GameObject _goSign;
    [SerializeField] private UnityEngine.Transform _container;

    /// <summary>
    /// Assigned in Awake, so other scripts must call Instance() after this object has awoken.
    /// </summary>
    private static Game _instance;
    private int curPlayTimes;
    public static Game Instance()
    {
        return _instance;
    }
    void Awake()
    {
        _instance = this;
        // A missing Level key is treated as level 1 and saved.
        if (!PlayerPrefs.HasKey("Level"))
        {
            PlayerPrefs.SetInt("Level", 1);
            nowLevel = 1;
        }
        else
        {
            nowLevel = PlayerPrefs.GetInt("Level");
        }
        // Saved levels above 20 wrap to 1, e.g. a stored 21 loads level 1.
        if (nowLevel > 20)
        {
            nowLevel = 1;
            PlayerPrefs.SetInt("Level", 1);
        }
        // The level prefab is loaded from Resources by folder path plus level number; lastLevelObj
        // keeps it so a win or replay can destroy it.
        curLevelObj = (GameObject)Instantiate(Resources.Load("收集药丸/关卡" + nowLevel));
        lastLevelObj = curLevelObj;

        // Chances and stars are overwritten with the inspector values on every scene load, so they
        // do not persist between visits.
        PlayerPrefs.SetInt("basicChances", basicChances);
        PlayerPrefs.SetInt("starNum", starNum);
    }

    void Start () {
       
        // Play count persists across sessions and feeds RecordPlayTimes.
        if (!PlayerPrefs.HasKey("playYaoWanTimes"))
        {
            PlayerPrefs.SetInt("playYaoWanTimes", 0);
            curPlayTimes = 0;
        }
        else
        {
            curPlayTimes = PlayerPrefs.GetInt("playYaoWanTimes");
        }
        Debug.Log("药丸游玩次数为" + curPlayTimes);
        replayPopup.SetActive(false);
        needleAnim.AddDBEventListener(EventObject.COMPLETE, ToDoNext);
        needleAnim.animation.Play("Idle", 1);

        Singleton<SceneLoader>.Instance.ShowScene();
        Singleton<AudioManager>.Instance.PlayBGM("小游戏BGM");

    }

    /// <summary>
    /// Only completion of Load1, Load2 or Load3 enables touch; completions of Idle, Draw or Shoot
    /// do nothing.
    /// </summary>
    void ToDoNext(string type, EventObject eventObj)
    {
        switch (type)
        {
            case EventObject.COMPLETE:
                switch (eventObj.animationState.name)
                {
                    case "Load1":
                    case "Load2":
                    case "Load3":
                        canTouch = true ;
                        break;
                }
                break;
        }

    }

    void Update () {

        // Out of chances and not winning: chances are refilled to 3 before Fail so this check does
        // not fire again next frame, and input is disabled.
        if (PlayerPrefs.GetInt("basicChances") <= 0 && !isWin)
        {
            PlayerPrefs.SetInt("basicChances", 3);
            gameState = SmallGameState.disable;
            Singleton<UI_SmallGame>.Instance.Fail();
        }

        nowLevelText.text = nowLevel.ToString();
        starNumText.text = PlayerPrefs.GetInt("starNum").ToString();

        // On a win the current level object is destroyed, hold time cleared, and the next level
        // number saved; nowLevel itself is not advanced here.
        if (isWin)//成功过关
        {
            Destroy(lastLevelObj) ;
     
            realTouchTime = 0;
            // Keeps a positive count as is (2 stays 2) and refills 0 or less to 3.
            if (PlayerPrefs.GetInt("basicChances") >= 1)
                PlayerPrefs.SetInt("basicChances", PlayerPrefs.GetInt("basicChances"));
            else
                PlayerPrefs.SetInt("basicChances",3);
            isWin = false;

            RecordPlayTimes();
            Singleton<UI_SmallGame>.Instance.Success(nowLevel, PlayerPrefs.GetInt("basicChances"), PlayerPrefs.GetInt("starNum"));

            PlayerPrefs.SetInt("Level", nowLevel + 1);
        }

        // Each state handler runs once per frame and may switch gameState for the next frame.
        switch (gameState)
        {
            case SmallGameState.wait:
                UpdateWait();
                break;
            case SmallGameState.immobile:
                UpdateImmobile();
                break;
            case SmallGameState.moving:
                UpdateMoving();
                break;
            case SmallGameState.shoot:
                UpdateShoot();
                break;
            case SmallGameState.disable:
                break;
        }
    }

    /// <summary>
    /// Runs for a single frame: it starts the load clip and moves straight to immobile.
    /// </summary>
    private void UpdateWait()
    {
        if(shootOutNum < 3)
        {
            needleAnim.animation.Play("Load" + shootOutNum, 1);
            shootOutNum++;
        }
        else
        {
            needleAnim.animation.Play("Load3", 1);
        }
        gameState = SmallGameState.immobile;
    }

    private void UpdateImmobile()
    {

        if (Input.GetMouseButtonDown(0) && canTouch)
        {

            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // Casts at most 1 unit along the camera ray against the mask layers; only a hit on
            // boxCollider2D starts the draw.
            RaycastHit2D hit2D = Physics2D.Raycast(ray.origin, ray.direction, 1, mask);
            if (hit2D)
            {
                if (hit2D.collider == boxCollider2D)
                {
                    Singleton<AudioManager>.Instance.PlayEffect("碰1", false);
                    gameState = SmallGameState.moving;
                }
            }
        }
    }

    private void UpdateMoving()
    {
        // Draw is restarted each frame and then frozen at the current progress, so the pose
        // follows the hold time instead of playing freely.
        needleAnimState = needleAnim.animation.Play("Draw", 1);
        if (Input.GetMouseButton(0))
        {
            mass += Time.deltaTime;
            touchTime += Time.deltaTime;
            realTouchTime = touchTime;
            // Past targetTime the percentage stays at its last value, at most 1.
            if (touchTime <= targetTime)
            {
                // Example: holding 1.25 s with targetTime 2.5 gives 0.5, so orthographicSize
                // becomes 5.4 - 0.2 = 5.2; a full hold reaches 5.0, and the next line keeps it
                // from going below 5.
                movingAnimPercentage = touchTime / targetTime;
                Camera.main.orthographicSize = 5.4f - movingAnimPercentage * 0.4f;
                Camera.main.orthographicSize = Camera.main.orthographicSize >= 5 ? Camera.main.orthographicSize : 5f;
            }
            needleAnimState = needleAnim.animation.GotoAndStopByProgress("Draw", movingAnimPercentage);
            needleAnimState.resetToPose = false;
            needleAnimState.Stop();
        }

        // On release zoom is restored, and Shoot starts at 1 minus the draw, so a full draw (1)
        // plays the whole Shoot clip from 0 while a 0.4 draw starts at 0.6.
        if (Input.GetMouseButtonUp(0))
        {

            Camera.main.orthographicSize = 5.4f;
            touchTime = 0;
            shootingAnimPercentage = 1 - movingAnimPercentage;
            gameState = SmallGameState.shoot;
            mass = 0;
            // Spawns a sign showing the bar height as a percentage of 473, e.g. height 236.5 gives
            // 50%, then moves it into _container and destroys the oldest child so only the newest
            // remains.
            var go = Instantiate(_goSign, _parent);
            go.transform.position = new Vector3(10f, 0f, 0f);
            var barSize = _parent.GetComponent<RectTransform>().sizeDelta;
            go.GetComponentInChildren<Text>().text = Mathf.RoundToInt(barSize.y/ 473 * 100) + "%";
            go.transform.SetParent(_container);
            if (_container.childCount > 1)
            {
                Destroy(_container.GetChild(0).gameObject);
            }
        }
    }

    private void UpdateShoot()
    {
        needleAnimState = needleAnim.animation.Play("Shoot", 1);
        // Advances 10 per second, so a full Shoot from 0 lasts about 0.1 s.
        shootingAnimPercentage += Time.deltaTime * 10;
        shootingAnimPercentage = shootingAnimPercentage > 1 ? 1: shootingAnimPercentage;
        if (shootingAnimPercentage < 1)
        {
            needleAnimState = needleAnim.animation.GotoAndStopByProgress("Shoot", shootingAnimPercentage);
            needleAnimState.resetToPose = false;
            needleAnimState.Stop();

        }
        else
        {
            // At full progress the percentages reset, Shoot is left at its end, a pill spawns at
            // pillBornPos, and the game waits disabled until Pill reports a miss.
            movingAnimPercentage = 0;
            shootingAnimPercentage = 0;
            needleAnimState = needleAnim.animation.GotoAndPlayByProgress("Shoot", 1, 1);

            var go = Instantiate(pillPrefab);
            go.transform.position = pillBornPos.position;
            
            gameState = SmallGameState.disable;
        }

    }

    /// <summary>
    /// Replay restores 3 chances and the Load1 start, then reloads the level stored in PlayerPrefs,
    /// which after a win is already the next level.
    /// </summary>
    public void CloseRelpayPopup()
    {
        replayPopup.SetActive(false);
        Destroy(lastLevelObj);
        PlayerPrefs.SetInt("basicChances",3);
        shootOutNum = 1;
        curLevelObj = (GameObject)Instantiate(Resources.Load("收集药丸/关卡" + PlayerPrefs.GetInt("Level")));
        lastLevelObj = curLevelObj;

    }

    /// <summary>
    /// Increments and saves the play count; from the second completed level on, every call shows an
    /// ad with true.
    /// </summary>
    public void RecordPlayTimes()
    {
        curPlayTimes++;
        PlayerPrefs.SetInt("playYaoWanTimes", curPlayTimes);
        if (curPlayTimes > 1)
        {
            if(curPlayTimes % 2 == 0)
            {
                Singleton<UI_ShowAd>.Instance.Show(true);
            }
            else
            {
                Singleton<UI_ShowAd>.Instance.Show(true);
            }
        }
    }

}
