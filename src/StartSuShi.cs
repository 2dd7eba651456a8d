/*
 * Title scene controller. On start it resets game data to the title state, clears all notification
 * observers, removes a leftover SushiContainers object and starts music, then spawns a random
 * passer-by every 4 seconds. CustumerAnimation reads hasCustumer through the static Instance(),
 * which Awake sets, so Instance() is only valid after this object's Awake.
 */
using UnityEngine;
using DragonBones;

public class StartSuShi : MonoBehaviour {

    public GameObject[] animationOfCustumers;
    public UnityEngine.Transform leftBornPos;
    public UnityEngine.Transform rightBornPos;
    public GameObject[] objs;
    /// <summary>
    /// Set by a tapped CustumerAnimation; once true, every passer-by disables its touch collider.
    /// </summary>
    public bool hasCustumer;
    int lastIndex;
    int custumerIndex;
    private static StartSuShi _instance;

    //创建路人的延时
    Coroutine coroutine;

    public float repeatTimeSpan = 3;

    //动画层级
    public int layer = 4;

    public static StartSuShi Instance()
    {
        return _instance;
    }

    void Awake()
    {
        _instance = this;

    }

    void Start()
    {
        for (int i = 0; i < objs.Length; i++)
        {
            objs[i].GetComponent<UnityArmatureComponent>().animation.Play("Idle", 0);
        }
        // Spawns once at once, then every 4 seconds.
        InvokeRepeating("CreateWalkAlong", 0, 4);
        Singleton<DataManager>.Instance.SaveGameState(GameState.onTitle);
        Singleton<DataManager>.Instance.InitDish();
        Singleton<DataManager>.Instance.InitSkyFood();
        ChineseFoodNotificationCenter.GetInstance().RemoveAllObservers();
        if(Singleton<SushiContainers>.Instance != null)
        {
            GameObject.DestroyObject(Singleton<SushiContainers>.Instance.gameObject);
        }

        Singleton<AudioManager>.Instance.PlayBGM("BGM");
        Singleton<SceneLoader>.Instance.ShowScene();
    }

    void CreateWalkAlong()
    {
        custumerIndex = Random.Range(0, animationOfCustumers.Length);
        // Avoids repeating the last choice: with 4 prefabs, a repeated 3 becomes 4 and wraps to 0.
        // Since lastIndex starts at 0, a first roll of 0 becomes 1.
        if(custumerIndex == lastIndex)
        {
            custumerIndex++;
            if(custumerIndex >= animationOfCustumers.Length)
            {
                custumerIndex = 0;
            }
        }
        lastIndex = custumerIndex;

        GameObject go = GameObject.Instantiate(animationOfCustumers[custumerIndex]);
        GameObject node = go.GetComponent<CustumerAnimation>().animation.gameObject;
        int value = Random.Range(0, 2);
        if (value == 0)
        {
            go.transform.localScale = new Vector3(1, 1, 1);
        }
        if (value == 1)
        {
            go.transform.localScale = new Vector3(-1, 1, 1);
        }
        // A positive scale walks left, so the passer-by starts at the right spawn point. Each
        // right-side spawn gets a sorting order one above the last: 5, then 6, and so on.
        if (go.transform.localScale.x > 0)
        {
            go.transform.SetParent(rightBornPos, false);
            go.transform.position = rightBornPos.position;

            node.GetComponent<UnityArmatureComponent>().sortingOrder = layer+1;
            layer = node.GetComponent<UnityArmatureComponent>().sortingOrder;
        }
        else
        {
            go.transform.SetParent(leftBornPos, false);
            go.transform.position = leftBornPos.position;
        }
    }
}
