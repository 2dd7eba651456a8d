/*
 * A coroutine instantiates the prefabs under the canvas one every two seconds in array order,
 * restarting itself until all are spawned, and shows the hospital object after the third;
 * ButtonHospital then loads the sickbed scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StartGame : MonoBehaviour {

    public GameObject[] prefabs;
    public GameObject hospital;
    public Transform canvasTransform;
    private float timer;

    private int prefabIndex = 0;

    void Start()
    {
        StartCoroutine(MakeAppear());
        hospital.SetActive(false);
        Singleton<SceneLoader>.Instance.ShowScene();
    }

    IEnumerator MakeAppear()
    {
        yield return new WaitForSeconds(2);
        Instantiate(prefabs[prefabIndex], canvasTransform);
        prefabIndex++;
        if (prefabIndex < prefabs.Length)
        {
            StartCoroutine(MakeAppear());
        }
        // With fewer than three prefabs the hospital object stays hidden.
        if (prefabIndex == 3)
        {
            hospital.SetActive(true);
        }

    }

    public void ButtonHospital()
    {
        Singleton<SceneLoader>.Instance.LoadScene("levelSickbed", true, true);
    }
}
