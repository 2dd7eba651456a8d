/*
 * Component whose Start and Update methods are both empty.
 */
using UnityEngine;
using DG.Tweening;

public class TakeFood_Manager : MonoBehaviour {

	void Start ()
    {
	}
	
	void Update ()
    {     
	}
}
