/*
 * Destroys its own GameObject 1.5 seconds after Start, using a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DestoryItself : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        StartCoroutine(destoryItself());
    }
    IEnumerator destoryItself()
    {
        yield return new WaitForSeconds(1.5f);
        Destroy(this.gameObject);
    }
}
