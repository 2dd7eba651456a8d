/*
 * Destroys its parent object when this object's trigger touches an object tagged "Wall".
 */
using UnityEngine;

public class EnterRoleCollider : MonoBehaviour {

	void Start () {
		
	}

    void Update () {
		
	}

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Wall")
        {
            Destroy(transform.parent.gameObject);
        }
    }
}
