/*
 * Runs the egg-adding step through notifications. After ADD_SOY_COMPLETED it spawns a random food
 * prefab, and each HIT_EGG plays the next DragonBones clip from actNames. When a clip ends, it
 * either spawns another food or, after the last clip, posts ADD_EGG_COMPLETED and destroys itself.
 * EGG_BROKEN also spawns a new food. Observers are registered in Awake and removed in OnDestroy,
 * so no callbacks reach a destroyed object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DragonBones;
using UnityEngine;

public class CatchFood_AddEgg : MonoBehaviour
{
    public UnityArmatureComponent bone;
    public GameObject[] prefFood;
    public string[] actNames;
    
    private int index;
    private int foodCount;

    private void Awake()
    {
        ChineseFoodNotificationCenter.GetInstance()
            .RegisterObserver("ADD_SOY_COMPLETED",Ready);
        ChineseFoodNotificationCenter.GetInstance()
            .RegisterObserver("HIT_EGG",AddEgg);
        ChineseFoodNotificationCenter.GetInstance()
            .RegisterObserver("EGG_BROKEN",EggBroken);
    }

    private void Ready(NotifyEvent evt)
    {
        StartCoroutine(CreateFood(0));
    }

    private void OnDestroy()
    {
        ChineseFoodNotificationCenter.GetInstance()
            .RemoveObserver("ADD_SOY_COMPLETED",Ready);
        ChineseFoodNotificationCenter.GetInstance()
            .RemoveObserver("HIT_EGG",AddEgg);
        ChineseFoodNotificationCenter.GetInstance()
            .RemoveObserver("EGG_BROKEN",EggBroken);
    }

    private void AddEgg(NotifyEvent evt)
    {
        // Plays actNames[index] once. For example, with three names the third HIT_EGG raises index
        // to 3, and the callback then finishes the step.
        var anim = bone.animation.Play(actNames[index],1);
        index++;

        // Waits for the clip's full length before deciding, so the next food appears only after
        // the animation ends.
        WaitToDoSomething.Instance.DoThis(anim.totalTime, () =>
        {
            if (index >= actNames.Length)
            {
                Debug.Log("鸡蛋全部打完");
                ChineseFoodNotificationCenter.GetInstance()
                    .PostNotification(new NotifyEvent("ADD_EGG_COMPLETED",this.gameObject));
                DestroyObject(this.gameObject);
            }
            else
            {
                StartCoroutine(CreateFood(0));
            }

        });

    }

    private void EggBroken(NotifyEvent evt)
    {
        StartCoroutine(CreateFood(0));
    }

    IEnumerator CreateFood(float seconds)
    {
        yield return new WaitForSeconds(seconds);

        if (prefFood.Length > 0)
        {
            var foodIndex = UnityEngine.Random.Range(0, prefFood.Length);
            GameObject food = Instantiate(prefFood[foodIndex]);
            foodCount++;
            var pos = food.transform.position;
            // Each new food sits 0.001 further toward negative z than the one before, keeping
            // spawned foods at distinct depths. For example, the third food gets -0.003.
            pos.z -= foodCount * 0.001f;
            food.transform.position = pos;
        }
    }
}
