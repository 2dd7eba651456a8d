/*
 * Steps through soy-adding phases. Each phase spawns its soy prefab, and an ADD_SOY notification
 * plays that phase's animation once on the armature. When the animation completes, the listener
 * removes itself, the spawned soy is destroyed and the next phase begins. After the last phase it
 * loops Idle, posts ADD_SOY_COMPLETED and deactivates itself.
 */
using DragonBones;
using UnityEngine;

public class FoodMake_AddSoy : Singleton<FoodMake_AddSoy> {
    public AddSoyPhaseData[] phaseData;
    public UnityArmatureComponent bone;
    private GameObject objSoy;
    /// <summary>
    /// Starts at -1 so that the NextSoy call in Awake moves it to the first phase, 0.
    /// </summary>
    int index = -1;
    void Awake()
    {
        NextSoy();
        ChineseFoodNotificationCenter.GetInstance().RegisterObserver("ADD_SOY", AddSoy);
    }
    void Start() {
        Singleton<SushiMakeTimer>.Instance.StartTimer();
        Singleton<SceneLoader>.Instance.ShowScene();
    }
    void OnDestroy()
    {
        ChineseFoodNotificationCenter.GetInstance().RemoveObserver("ADD_SOY", AddSoy);
    }
	public void AddSoy (NotifyEvent evt) {
        // Uses the phase chosen by the last NextSoy call, so the animation always matches the soy
        // prefab currently spawned.
        var data = phaseData[index];
        bone.animation.Play(data.animationName, 1);
        bone.AddEventListener(EventObject.COMPLETE, FinishedAnimation);
    }
    void NextSoy()
    {
        index++;
        if (objSoy != null)
        {
            Destroy(objSoy);
        }
        if (index >= phaseData.Length)
        {
            Debug.Log("酱料全部加完");
            bone.animation.Play("Idle", 0);
            ChineseFoodNotificationCenter.GetInstance().PostNotification(new NotifyEvent("ADD_SOY_COMPLETED", gameObject));
            gameObject.SetActive(false);
        }
        else
        {
            var data = phaseData[index];           
            objSoy = Instantiate(data.prefSoy);
        }

        
    }
    private void FinishedAnimation(string type, EventObject eventObject)
    {
        switch (type)
        {
            case EventObject.COMPLETE:
                bone.RemoveEventListener(EventObject.COMPLETE, FinishedAnimation);
                NextSoy();
                break;
            
        }
    }
}
