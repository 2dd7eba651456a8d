/*
 * Plays the dog's front walking animation as the scene is shown, then a coroutine waits two
 * seconds, stops the animation and swaps the open-door objects for the closed-door one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DragonBones;

public class ClinicInside : MonoBehaviour {

    public GameObject doorClose;
    public GameObject doorOpen;
    public GameObject frontDoor;
    public UnityArmatureComponent dogAnimation;

	void Start () {
        // Hidden at start so only the open-door state shows until MakeStop calls CloseDoor.
        doorClose.SetActive(false);
        dogAnimation.animation.Play("walkFront2", 1);
        StartCoroutine(MakeStop());
        Singleton<SceneLoader>.Instance.ShowScene();
    }

    IEnumerator MakeStop()
    {
        yield return new WaitForSeconds(2);
        dogAnimation.animation.Stop();
        CloseDoor();
    }

    void CloseDoor()
    {
        frontDoor.SetActive(false);
        doorOpen.SetActive(false);
        doorClose.SetActive(true);

    }
}
