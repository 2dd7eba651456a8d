/*
 * Hides the front door at start; ShowFrontDoor makes it visible again when called.
 */
using UnityEngine;

public class DoorAnimation : MonoBehaviour {

    public GameObject frontDoor;
	void Start () {
        frontDoor.SetActive(false);
    }
	
    public void ShowFrontDoor()
    {
        frontDoor.SetActive(true);
    }
}
