/*
 * Drives the customer role in the restaurant as a state machine. On a fresh visit it waits for a
 * tap, walks to a random seat from ResturantManager, waits for a second tap and opens the menu.
 * When the saved game state is onGameFinished, it instead restores its saved transform and starts
 * eating the chosen dish at once. Eating moves on through DragonBones COMPLETE events; Score then
 * pays one to three coins, and RemoveGold loads the next scene once they are all removed.
 */
using UnityEngine;
using DragonBones;

public class ResturantRole : Singleton<ResturantRole>
{
    public GameObject objTipSitDown;
    public GameObject objTipDish;
    public GameObject prefGold;
    public UnityArmatureComponent roleEat;
    public UnityArmatureComponent roleBone;
    public string animationEatNoodle;
    /// <summary>
    /// Number of finished Eat plays so far, compared with the number of food containers.
    /// </summary>
    private int eatFoodCount;

    /// <summary>
    /// Coins left to remove: set by Score, counted down by RemoveGold.
    /// </summary>
    private int gold;

    public Vector3 offset = Vector3.zero;

    private float moveSpeed = 10f;
    private GameObject objSeat;

    private RoleState roleState;

    private enum RoleState
    {
        waitToSitDown,
        walk,
        sitdown,
        waitToOrder,
        order,
        eatting,
    }

    // Use this for initialization
    void Start ()
    {
        GameData gameData = Singleton<DataManager>.Instance.GetGameData();
        if (gameData.gameState == GameState.onGameFinished)
        {
            // Restores the transform saved when the dish was chosen, so the role reappears in its
            // seat.
            transform.localRotation = Quaternion.Euler(new Vector3(gameData.roleRotate.x, gameData.roleRotate.y, gameData.roleRotate.z));
            transform.localScale = new Vector3(gameData.roleScale.x, gameData.roleScale.y, gameData.roleScale.z);
            transform.position = new Vector3(gameData.rolePos.x, gameData.rolePos.y,gameData.rolePos.z);           
            roleBone.gameObject.SetActive(false);
            roleEat.gameObject.SetActive(true);
            roleEat.animation.Play("Idle", 0);
            roleState = RoleState.order;

            // Only the camera's x moves onto the role; its height and depth stay.
            Vector3 resPos = Singleton<ResturantCamera>.Instance.transform.position;
            resPos.x = transform.position.x;
            Singleton<ResturantCamera>.Instance.transform.position = resPos;

            Debug.Log("全部阶段完成");
            Singleton<DataManager>.Instance.GetDishData(gameData.selectDishName);
            // Only this dish name takes the noodle path, which moves no food. Every other dish
            // first moves its food to the role and then eats.
            if(gameData.selectDishName == "炒面")
            {
                StartEatNoodle();
            }
            else
            {
                Singleton<SushiContainers>.Instance.MoveFoodToRole();
                StartEat();
            }           
            // Turning off the collider stops the tap checks from hitting the role again.
            GetComponent<BoxCollider2D>().enabled=false;    
            objTipSitDown.SetActive(false);
            objTipDish.SetActive(false);
            Singleton<GameUI>.Instance.gameObject.SetActive(false);
            Singleton<UI_ShowAd>.Instance.Show(false);
        }
        else
        {
            //先说出要坐下
            roleBone.animation.Play("Saliva", 0);
            roleState = RoleState.waitToSitDown;
            objTipSitDown.SetActive(true);
            objTipDish.SetActive(false);
            Singleton<ResturantManager>.Instance.PlayWelcome();       
        }             
    }
    // Update is called once per frame
    void Update ()
    {
        // Only these three states have per-frame work; eating moves on through animation events
        // instead.
        switch (roleState)
        {
            case RoleState.waitToSitDown:
                UpdateWaitToSitDown();
                break;
            case RoleState.walk:
                UpdateWalk();
                break;
            case RoleState.waitToOrder:
                UpdateWaitToOrder();
                break;          
        }
    }

    void UpdateWaitToSitDown()
    {
        // Acts on mouse release, and only when the first 2D raycast hit is this object's own
        // collider.
        if (Input.GetMouseButtonUp(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction);
            if (hit && hit.collider.gameObject == gameObject)
            {
                Debug.Log("点中" + gameObject.name);
                objSeat = Singleton<ResturantManager>.Instance.GetRandomSeat();
                UpdateDirection();
                Debug.Log("点击提示凳子的音效");
                Singleton<AudioManager>.Instance.PlayEffect("Level2Button");
                objTipSitDown.SetActive(false);
                objTipDish.SetActive(false);
                float dis = Mathf.Abs(objSeat.transform.position.x - transform.position.x);
                // Speed is the horizontal gap divided by 5: a seat 20 units away gives 4, about
                // five seconds of walking when heights match. A gap of 0 gives speed 0, and the
                // role then arrives only if it is already within 0.01 of the seat.
                moveSpeed = dis / 5;
                roleBone.animation.Play("Walk", 0);
                roleState = RoleState.walk;
            }
        }
    }

    void UpdateWalk()
    {
        Vector2 origin = transform.position;
        Vector2 target = objSeat.transform.position;
        Vector2 newPos = Vector2.MoveTowards(origin, target, moveSpeed * Time.deltaTime);
        transform.position = newPos;
        // Distance is measured from the frame's starting position, so arrival is seen on the frame
        // after the role reaches the seat.
        float distance = (origin - target).magnitude;
        if(distance <= 0.01f)
        {
            // Snaps onto the seat's x at a fixed height of 0.28, with z 0.
            target.y = 0.28f;
            transform.position = target;        
            objTipSitDown.SetActive(false);
            objTipDish.SetActive(true);
            roleBone.gameObject.SetActive(false);
            roleEat.gameObject.SetActive(true);
            roleEat.animation.Play("Idle", 0);
            roleState = RoleState.waitToOrder;
        }
    }

    void UpdateWaitToOrder()
    {
        if (Input.GetMouseButtonUp(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit2D hit = Physics2D.Raycast(ray.origin, ray.direction);
            if (hit && hit.collider.gameObject == gameObject)
            {
                Debug.Log("点中" + gameObject.name);
                objTipSitDown.SetActive(false);
                objTipDish.SetActive(false);
                Singleton<AudioManager>.Instance.PlayEffect("Click2");
                Singleton<ResturantManager>.Instance.ShowMenu();
                roleState = RoleState.order;
            }
        }
    }

    void UpdateDirection()
    {
        Vector2 beginPos = roleBone.transform.position;
        Vector2 targetPos = objSeat.transform.position;
        Vector2 dirVec = targetPos - beginPos;
        //小于0则朝右，大于0则朝左
        int mulValue = dirVec.x > 0 ? 1 : -1;
        //初始状态为朝左，所有这是正的不用改变
        Vector3 scale = roleBone.transform.localScale;
        // A seat at x 5 and the bone at x 2 give dirVec.x 3, mulValue 1 and a negative scale.x;
        // equal x gives a positive one.
        scale.x = Mathf.Abs(scale.x) * -mulValue;
        roleBone.transform.localScale = scale; 
    }

    public void StartEat()
    {
        roleBone.gameObject.SetActive(false);
        roleEat.gameObject.SetActive(true);
        roleEat.animation.Play("Eat", 1);     
        roleState = RoleState.eatting;
        // This listener chains the remaining Eat plays and then the scoring.
        roleEat.AddEventListener(EventObject.COMPLETE, FinishedLoopAnimation);
        Singleton<SushiContainers>.Instance.MoveFoodToMouth();
    }

    public void StartEatNoodle()
    {
        roleBone.gameObject.SetActive(false);
        roleEat.gameObject.SetActive(true);
        // Plays three times; COMPLETE fires after the last play, and FinishedLoopAnimation answers
        // it with Score.
        roleEat.animation.Play(animationEatNoodle, 3);
        roleState = RoleState.eatting;
        roleEat.AddEventListener(EventObject.COMPLETE, FinishedLoopAnimation);
    }

    void CreateGold(int num)
    {
        for (int i = 0; i < num; i++)
        {
            GameObject goGold = GameObject.Instantiate(prefGold);
            // Coins sit one unit apart, starting one unit left of the role and 0.28 below it: 3
            // coins get offsets -1, 0 and 1, while a single coin gets -1.
            goGold.transform.position = roleEat.transform.position + (i - 1) * Vector3.right + Vector3.down * 0.28f;
        }
    }

    public void RemoveGold()
    {      
        gold--;
        // Runs when the last coin is removed. After AddPlayTimes, a count of exactly 1 loads one
        // scene through DoThis with 2; any other count loads another scene with 1.
        if(gold <= 0)
        {
            Debug.Log("保存游玩次数");
            Singleton<DataManager>.Instance.AddPlayTimes(1);
            GameData gameData = Singleton<DataManager>.Instance.GetGameData();
            if(gameData.playGameTimes == 1)
            {
                Debug.Log("playGameTimes====" + gameData.playGameTimes);
                Singleton<WaitToDoSomething>.Instance.DoThis(2, () =>
                {
                    Singleton<SceneLoader>.Instance.LoadScene("寿司迷宫");
                });
                Debug.Log("进入小游戏");
            }
            else
            {
                Singleton<WaitToDoSomething>.Instance.DoThis(1, () =>
                {
                    Singleton<SceneLoader>.Instance.LoadScene("寿司游戏入口");
                });
            }           
        }
    }

    private void Score()
    {
        Debug.Log("吃完,开始评价");
        GameData data = Singleton<DataManager>.Instance.GetGameData();
        // Make time over allowed time: up to 0.8 gives 3 coins, up to 1 gives 2, and above 1 gives
        // 1 coin and the Terrible clip. A ratio of 0.9 gives 2.
        float value = data.makeTime / data.allTime;
        if (value <= 0.8f)
        {
            gold = 3;
            roleEat.animation.Play("Delicious", 1);
        }
        else if (value <= 1)
        {
            gold = 2;
            roleEat.animation.Play("Delicious", 1);
        }
        else
        {
            gold = 1;
            roleEat.animation.Play("Terrible", 1);
        }
        // The ratio is taken before these resets clear the times.
        Singleton<DataManager>.Instance.InitMakeTimeAndAllTime();
        Singleton<DataManager>.Instance.InitDishPhase(data.selectDishName);
        GameObject.DestroyObject(Singleton<SushiContainers>.Instance.gameObject);
    }

    void FinishedLoopAnimation(string type, EventObject eventObject)
    {
        switch (type)
        {
            case EventObject.COMPLETE:
                switch (eventObject.animationState.name)
                {
                    // With three containers, Eat plays three times and the third completion calls
                    // Score.
                    case "Eat":
                        eatFoodCount++;
                        //赢得奖励
                        if (eatFoodCount >= Singleton<SushiContainers>.Instance.objContainers.Length)
                        {
                            Score();
                        }
                        else
                        {
                            roleEat.animation.Play("Eat", 1);
                            Singleton<SushiContainers>.Instance.MoveFoodToMouth();
                        }                            
                        break;
                    case "Delicious":
                    case "Terrible":
                        // After the rating clip, the role idles and the coins from Score appear.
                        roleEat.animation.Play("Idle", 0);
                        CreateGold(gold);
                        break;
                    default:
                        // Other completed clips are ignored unless they are the noodle animation.
                        if(eventObject.animationState.name == animationEatNoodle)
                        {
                            Score();
                        }                                                                  
                        break;
                }
                    break;
        }
    }
}
