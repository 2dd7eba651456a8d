/*
 * Runs an action after a number of seconds of game time. The object lives in the current scene,
 * so actions that are still waiting end with that scene.
 */
using System;
using System.Collections;
using UnityEngine;

public class WaitToDoSomething : Singleton<WaitToDoSomething>
{
    public void DoThis(float seconds, Action action)
    {
        StartCoroutine(Wait(seconds, action));
    }

    private IEnumerator Wait(float seconds, Action action)
    {
        yield return new WaitForSeconds(seconds);
        action();
    }
}
