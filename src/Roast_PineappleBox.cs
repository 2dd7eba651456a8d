/*
 * Swaps the box sprite from normal to roasted when ROAST_FINISHED is posted; the observer is
 * registered in Awake and removed on destroy.
 */
using UnityEngine;

public class Roast_PineappleBox : MonoBehaviour {

    #region Property
    public SpriteRenderer sr;
    public Sprite spNormal;
    public Sprite spRoast;
    #endregion

    void Awake()
    {
        ChineseFoodNotificationCenter.GetInstance().RegisterObserver("ROAST_FINISHED", RoastFinished);
    }
	// Use this for initialization
	void Start () {
        sr.sprite = spNormal;
	}
	
	void OnDestroy () {
        ChineseFoodNotificationCenter.GetInstance().RemoveObserver("ROAST_FINISHED", RoastFinished);
    }

    private void RoastFinished(NotifyEvent evt)
    {
        sr.sprite = spRoast;
    }
}
