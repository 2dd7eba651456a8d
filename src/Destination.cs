/*
 * Slides the object from its spawn point to targetPos at 10 units per second, with the right wall
 * hidden. On arrival it shows the wall again, starts level-specific obstacle animations chosen by
 * the saved Level, and sets the game to wait. Later, while Game.destinationCanMove is true, it
 * slides back to its starting x. It then spends one basic chance, advances Level by one, flags a
 * win and destroys itself.
 */
using UnityEngine;

public class Destination : MonoBehaviour
{
    /// <summary>
    /// Return target, rebuilt every frame from defaultX and the current y, so the trip back is
    /// horizontal only.
    /// </summary>
    Vector3 backPos;


    public Vector2 targetPos;//目的地
    bool moveToTarget;
    float defaultX;
    float moveSpeed = 10;
    void Start()
    {
        moveToTarget = true;
        Game.Instance().rightWall.SetActive(false);

        // Starting x, captured once and used as the return point.
        defaultX = transform.position.x;
    }

    // Update is called once per frame
    void Update()
    {
        if (moveToTarget)
        {
            Vector2 originPos = transform.position;
            Vector2 newPos = Vector2.MoveTowards(originPos, targetPos, Time.deltaTime * moveSpeed);
            transform.position = newPos;
            // Snaps exactly onto targetPos once within 0.01.
            if ((targetPos - newPos).magnitude <= 0.01f)
            {
				
                transform.position = targetPos;
                Game.Instance().rightWall.SetActive(true);
                if (PlayerPrefs.GetInt("Level") == 3)
                {
                    gameObject.AddComponent<LeftRightMove>();
                }
                // transform.Find searches only direct children by name; if such a child is missing
                // for these levels, the GetComponent call on null throws.
                if (PlayerPrefs.GetInt("Level") == 2 || PlayerPrefs.GetInt("Level") == 14 || PlayerPrefs.GetInt("Level") == 18)
                {
                    transform.Find("障碍 (1)").GetComponent<Animator>().SetBool("move", true);
                    transform.Find("障碍").GetComponent<Animator>().SetBool("move", true);
                }
                if (PlayerPrefs.GetInt("Level") == 6 || PlayerPrefs.GetInt("Level") == 7)
                {
                    transform.Find("障碍").GetComponent<Animator>().SetBool("move", true);
                    Debug.Log("开始动画");

                }
                if (PlayerPrefs.GetInt("Level") == 8 || PlayerPrefs.GetInt("Level") == 10 || PlayerPrefs.GetInt("Level") == 9)
                {
                    transform.Find("阻挡 (1)").GetComponent<Animator>().SetBool("move", true);
                    transform.Find("阻挡").GetComponent<Animator>().SetBool("move", true);
                    Debug.Log("开始动画");

                }
                if (PlayerPrefs.GetInt("Level") == 13 || PlayerPrefs.GetInt("Level") == 20)
                {
                    // GameObject.Find searches the whole scene, not just this object's children.
                    GameObject.Find("小框").GetComponent<Animator>().SetBool("move", true);

                    Debug.Log("开始动画");

                }

                if (PlayerPrefs.GetInt("Level") == 15)
                {
                    GameObject.Find("小框 (1)").GetComponent<Animator>().SetBool("move", true);
                    Debug.Log(GameObject.Find("小框 (1)").GetComponent<Animator>());
                }

				
                // Clearing the flag makes this arrival block run only once.
                moveToTarget = false;
                Game.Instance().gameState = SmallGameState.wait;
            }
        }
        // Independent of the arrival branch and re-checked every frame while the Game flag stays
        // set.
        if (Game.Instance().destinationCanMove)
        {
            Game.Instance().rightWall.SetActive(false);
            backPos = new Vector3(defaultX, transform.position.y, 0);
            Vector2 originPos = transform.position;
            Vector2 newPos = Vector2.MoveTowards(originPos, backPos, Time.deltaTime * moveSpeed);
            transform.position = newPos;
            if (((Vector2)backPos - newPos).magnitude <= 0.01f)
            {
                transform.position = backPos;
                int basicChances = PlayerPrefs.GetInt("basicChances");
                basicChances -= 1;
                PlayerPrefs.SetInt("basicChances", basicChances);
                // Saved Level goes up by one per successful return, for example 5 to 6, and
                // basicChances goes down by one.
                PlayerPrefs.SetInt("Level", PlayerPrefs.GetInt("Level") + 1);
                Game.Instance().destinationCanMove = false;
                Game.Instance().isWin = true;
                // The flag is cleared before destroying so a later Destination does not start
                // returning.
                Destroy(gameObject);   

                
            }
        }
    }
}
