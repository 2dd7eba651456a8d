/*
 * Launched pill: Start sets its velocity at about 60 degrees from Game's hold time, Update
 * switches gravity between rising and falling and removes it off screen, and collisions decide the
 * outcome. A bottom-wall hit costs a chance and returns Game to wait, a goal hit freezes the
 * level's moving parts and plays effect1, obstacle hits spawn effect2, and star triggers add to
 * starNum.
 */
using UnityEngine;
using DragonBones;

public class Pill : MonoBehaviour {
    /// <summary>
    /// Approximate pi; PI / 3 gives a launch direction of about 60 degrees.
    /// </summary>
    private const float PI = 3.1415f;
    public float startSpeed;
    private Vector2 direction;
    private Vector2 speed;

    private bool showEffect1 = false;
    private bool showEffect2 = false;

    private TrailRenderer _trail;
    void Awake()
    {
        _trail = GetComponent<TrailRenderer>();
    }
    void Start () {
        // Hold time is clamped to 2.5 s and written back to Game; speed is time times 9, e.g. 2.0
        // s gives 18, so velocity is about (0.5, 0.866) * 18 * 1.5 = (13.5, 23.4).
        Game.Instance().realTouchTime = Game.Instance().realTouchTime >= 2.5 ? 2.5f : Game.Instance().realTouchTime;
        startSpeed = Game.Instance().realTouchTime * 9;
        direction = new Vector2(Mathf.Cos(PI / 3), Mathf.Sin(PI / 3));
        speed = direction * startSpeed;
        gameObject.GetComponent<Rigidbody2D>().velocity = speed * 1.5f;
        _trail.enabled = true;
        Singleton<AudioManager>.Instance.PlayEffect("Bo", false);
    }

    /// <summary>
    /// _preY starts at 0, so the first frame compares against y = 0.
    /// </summary>
    private float _preY;
    private float _curY;

	void Update () {
        _curY = transform.position.y;
        // Rising uses gravity 1 and a global timeScale of 0.97 for slight slow motion; falling
        // uses gravity 3.5 and restores normal time.
        if (_curY > _preY)
        {
            gameObject.GetComponent<Rigidbody2D>().gravityScale = 1;
            Time.timeScale = 0.97f;
        }
        else
        {
            gameObject.GetComponent<Rigidbody2D>().gravityScale = 3.5f;
            Time.timeScale = 1f;
        }
        _preY = _curY;
        Debug.Log(gameObject.GetComponent<Rigidbody2D>().mass);
        // 球飞出相机边界销毁
        if (transform.position.x >= 10 || transform.position.y <= -6)
        {
            Destroy(gameObject);
        }

        // effect1 is created once as a child at the pill's centre, then the flag is cleared.
        if (showEffect1)
        {
            GameObject effectObj = Instantiate(Game.Instance().effect1);
            effectObj.transform.SetParent(gameObject.transform,false);
            effectObj.transform.localPosition = new Vector2(0f, 0f);
            effectObj.transform.localRotation = Quaternion.Euler(0,0,0);
            effectObj.GetComponent<UnityArmatureComponent>().animation.Play("Idle", 1);
            showEffect1 = false;
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {

        if(collision.gameObject.tag == "撞墙")
        {
            Singleton<AudioManager>.Instance.PlayEffect("碰2", false);
        }
        // 接触下墙丢药丸
        if (collision.gameObject.tag == "下墙")
        {
            // A miss sets the camera animator's move flag, returns Game to wait so the next load
            // starts, and decrements saved chances; Game.Update fails the round when they reach 0.
            Game.Instance().camera.GetComponent<Animator>().SetBool("move", true);
            Game.Instance().gameState = SmallGameState.wait;
            int chances = PlayerPrefs.GetInt("basicChances");
            chances--;
            PlayerPrefs.SetInt("basicChances", chances);
            Debug.Log("temp===" + chances);
            Game.Instance().chanceText.text = chances.ToString();
            Destroy(gameObject);
            
        }

        //  药丸进入小框
        if (collision.gameObject.tag == "小框")
        {
            // Goal reached: the trail stops and effect1 shows next Update, and per level the
            // moving obstacles are stopped by removing their movers or freezing their body.
            Game.Instance().camera.GetComponent<Animator>().SetBool("move", true);
            _trail.enabled = false;
            showEffect1 = true;
            // 关卡三去除左右摆动障碍物的componnent
            if (PlayerPrefs.GetInt("Level") == 3)
            {
                // GameObject.Find returns null when no active object has that name, so these names
                // must exist in the loaded level or GetComponent throws.
                Destroy(GameObject.Find("关卡3(Clone)").GetComponent<LeftRightMove>());
            }

            if(PlayerPrefs.GetInt("Level") == 8 || PlayerPrefs.GetInt("Level") == 10)
            {
                Destroy(GameObject.Find("阻挡").GetComponent<Animator>());
                Destroy(GameObject.Find("阻挡 (1)").GetComponent<Animator>());
            }

            if (PlayerPrefs.GetInt("Level") == 13)
            {
                Debug.Log("13");
                Destroy(collision.transform.parent.gameObject.GetComponent<Animator>());
            }

            if(PlayerPrefs.GetInt("Level") == 14 || PlayerPrefs.GetInt("Level") == 15 || PlayerPrefs.GetInt("Level") == 16)
            {
                Destroy(GameObject.Find("障碍").GetComponent<Animator>());
                Destroy(GameObject.Find("障碍 (1)").GetComponent<Animator>());
            }
            if (PlayerPrefs.GetInt("Level") == 17)
                GameObject.Find("砖").GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezeAll;

            if (PlayerPrefs.GetInt("Level") == 20)
                Destroy(GameObject.Find("小框").GetComponent<Animator>());

            Game.Instance().destinationCanMove = true;

        }

        // Obstacle hit: effect2 is parented to the obstacle at the first contact point, unrotated
        // when the pill is left of or below that point, else rotated 90 degrees, and scaled by
        // 1.5.
        if (collision.gameObject.tag == "障碍" || collision.gameObject.name == "左碰撞盒" || collision.gameObject.name == "右碰撞盒")
        {
            GameObject effectObj = Instantiate(Game.Instance().effect2);
            effectObj.transform.SetParent(collision.gameObject.transform, false);
            effectObj.transform.position = collision.contacts[0].point;
            if (transform.position.x <= effectObj.transform.position.x || transform.position.y <= effectObj.transform.position.y)
                effectObj.transform.localRotation = Quaternion.Euler(0, 0, 0);
            else
                effectObj.transform.localRotation = Quaternion.Euler(0, 0, 90);
            effectObj.transform.localScale = new Vector3(1.5f, 1.5f, 1);
            effectObj.GetComponent<UnityArmatureComponent>().animation.Play("Idle", 1);
            showEffect2 = false;
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        // Star triggers are destroyed and add 1 to saved starNum, which Game.Update displays every
        // frame.
        if (collision.tag  == "星星")
        {
            Destroy(collision.gameObject);
            int starNum = PlayerPrefs.GetInt("starNum");
            starNum = starNum + 1;
            PlayerPrefs.SetInt("starNum", starNum);
        }
    }
}
