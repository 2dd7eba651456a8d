using UnityEngine;

public class FoodMake_Notify
{
    public string notifyName;
    public GameObject objClose;
    public GameObject objOpen;
}

public class FoodMake_Manager : MonoBehaviour {
    
    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
