/*
 * Spawns the player's role in the restaurant scene. It reads the role name from the saved game
 * data, instantiates the matching one of five prefabs and points the singleton camera at it, then
 * shows the scene.
 */
using UnityEngine;

public class ResturantData : MonoBehaviour {
    public GameObject prefDog;
    public GameObject prefMonkey;
    public GameObject prefDeer;
    public GameObject prefRaccoon;
    public GameObject prefRabbit;
    // Use this for initialization
    void Start ()
    {
        GameData data = Singleton<DataManager>.Instance.GetGameData();
        // Matching is on exact strings. A name outside these five cases spawns nothing and leaves
        // the camera in its wait state, but ShowScene still runs.
        switch (data.roleName)
        {
            case "小狗":
                GameObject goDog = GameObject.Instantiate(prefDog);
                Singleton<ResturantCamera>.Instance.Follow(goDog);
                break;
            case "小猴":
                GameObject goMonkey = GameObject.Instantiate(prefMonkey);
                Singleton<ResturantCamera>.Instance.Follow(goMonkey);
                break;
            case "小鹿":
                GameObject goDeer = GameObject.Instantiate(prefDeer);
                Singleton<ResturantCamera>.Instance.Follow(goDeer);
                break;
            case "浣熊":
                GameObject goRaccoon = GameObject.Instantiate(prefRaccoon);
                Singleton<ResturantCamera>.Instance.Follow(goRaccoon);
                break;
            case "小兔":
                GameObject goRabbit = GameObject.Instantiate(prefRabbit);
                Singleton<ResturantCamera>.Instance.Follow(goRabbit);
                break;
        }
        Singleton<SceneLoader>.Instance.ShowScene();
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
