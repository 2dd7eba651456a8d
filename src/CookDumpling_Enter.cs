using UnityEngine;

public class CookDumpling_Enter : MonoBehaviour {

	// Use this for initialization
	void Start () {
        Tips_Touch.Instance.ShowStaticFinger(transform.position, Vector2.zero, 0);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
