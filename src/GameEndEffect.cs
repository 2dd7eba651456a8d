/*
 * Plays the end-of-game celebration by spawning particle prefabs at spawn points and flinging each
 * one upward with a random 2D force. Launches alternate between right and left, and each launch
 * plays a sound through the AudioManager. Start runs the staggered coroutine with six launches 0.2
 * seconds apart. PlayEffectAtOnce instead launches one burst from every point in a single frame.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class GameEndEffect : MonoBehaviour
{
    /// <summary>
    /// particle system prefabs
    /// </summary>
    [SerializeField] private GameObject[] _prePsArr = null;
    /// <summary>
    /// These are the spawn positions, read by launch index, so launch i uses point i.
    /// </summary>
    [SerializeField] private Transform[] _points = null;
    private List<GameObject> _goPsList = null;

    // Start is called before the first frame update
    void Start()
    {
        StartPlayEffectInTurn(6, 0.2f);
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void PlayEffectAtOnce()
    {
        for(int i = 0; i < _points.Length; ++i)
        {
            GameObject goPs = Instantiate(_prePsArr[0]);
            goPs.transform.position = _points[i].position;
            float x = UnityEngine.Random.Range(30f, 50f);
            float y = UnityEngine.Random.Range(100f, 150f);
            // Odd launch indices (1, 3, 5) push left and the others push right; for example, x =
            // 40 and y = 120 at i = 1 give a force of (-4000, 12000).
            if ((i + 1) % 2 == 0)
            {
                goPs.GetComponent<Rigidbody2D>().AddForce(new Vector2(-x, y) * 100);
            }
            else
            {
                goPs.GetComponent<Rigidbody2D>().AddForce(new Vector2(x, y) * 100);
            }
            Singleton<AudioManager>.Instance.PlayEffect("飞", false);
        }
    }

    private void StartPlayEffectInTurn(int times, float delayTime)
    {
        StartCoroutine(PlayEffectInTurn(times, delayTime));
    }

    private IEnumerator PlayEffectInTurn(int times, float delayTime)
    {
        for (int i = 0; i < times; ++i)
        {
            GameObject goPs = Instantiate(_prePsArr[0]);
            goPs.transform.position = _points[i].position;
            float x = UnityEngine.Random.Range(30f, 50f);
            float y = UnityEngine.Random.Range(100f, 150f);
            if ((i + 1) % 2 == 0)
            {
                goPs.GetComponent<Rigidbody2D>().AddForce(new Vector2(-x, y) * 100);
            }
            else
            {
                goPs.GetComponent<Rigidbody2D>().AddForce(new Vector2(x, y) * 100);
            }
            Singleton<AudioManager>.Instance.PlayEffect("飞", false);
            // The wait comes after each launch, so with six launches and a 0.2 s delay they fire
            // at 0, 0.2, 0.4, 0.6, 0.8 and 1.0 seconds.
            yield return new WaitForSeconds(delayTime);
        }
    }
}
