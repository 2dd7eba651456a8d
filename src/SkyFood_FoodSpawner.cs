/*
 * Spawns random food prefabs as a chain of coroutines: each waits, instantiates one prefab, then
 * starts the next with a random delay. The chain runs until GAME_FINISHED stops the current link.
 * The spawner also starts the timer and shows the scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SkyFood_FoodSpawner : MonoBehaviour
{
    #region Property
    public GameObject[] prefFood;

    /// <summary>
    /// Counts spawned pieces so that each new one is placed slightly nearer on z.
    /// </summary>
    private int foodCount;

    private Coroutine cor;
    #endregion
    
    void Awake()
    {
        ChineseFoodNotificationCenter.GetInstance().RegisterObserver("GAME_FINISHED", StopCreate);
    }

    void OnDestroy()
    {
        ChineseFoodNotificationCenter.GetInstance().RemoveObserver("GAME_FINISHED", StopCreate);
    }

    void Start()
    {
        cor = StartCoroutine(CreateFood(0));
        Singleton<SushiMakeTimer>.Instance.StartTimer();
        Singleton<SceneLoader>.Instance.ShowScene();
    }

    //游戏结束后停止创
    private void StopCreate(NotifyEvent evt)
    {
        // cor always holds the newest link, so stopping it ends the chain.
        if (cor != null)
            StopCoroutine(cor);
    }

    IEnumerator CreateFood(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        // An empty prefFood array spawns nothing and ends the chain.
        if (prefFood.Length > 0)
        {
            int index = Random.Range(0, prefFood.Length);
            GameObject go = Instantiate(prefFood[index]);
            foodCount++;
            Vector3 pos = go.transform.position;
            // The tenth piece, for example, is shifted by −0.01 on z.
            pos.z -= foodCount * 0.001f;
            go.transform.position = pos;
            // The integer overload of Random.Range excludes the upper bound, giving delays of 1 to
            // 4 whole seconds.
            cor = StartCoroutine(CreateFood(Random.Range(1, 5)));
        }
    }
}
