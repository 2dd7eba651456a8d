/*
 * Keeps one persistent set of containers that collect dishes and later carry them to the diner.
 * PushSushi fills the containers in array order under each one's eatable child, and GetSushi hands
 * those children out in the same order with their transforms reset. ReadyToBeEat then parents each
 * child back under its container, MoveFoodToRole lines the containers up beside the diner and
 * enables their animators, and MoveFoodToMouth sends them to the mouth one per call. Three
 * separate counters track filling, handing out and eating, and each of them only ever increases.
 */
using UnityEngine;

public class SushiContainers : Singleton<SushiContainers> {

	public Container[] objContainers;

    //是否在游戏场景跳转过程中被销毁
    public bool destoryOnLoad = false;

	private int curIndex = 0;

	private int removeIndex = 0;

	private int curMoveFood = 0;

	private void Awake()
	{
		// Any second copy destroys itself, so only the object that Instance returns is kept.
		if (SushiContainers.Instance.gameObject != this.gameObject)
		{
			DestroyObject(this.gameObject);
		}
	}

	// Use this for initialization
	void Start () {
		if (!destoryOnLoad)
		{
			DontDestroyOnLoad(this.gameObject);
		}

		Debug.Log("关闭动画器");
		// The animators stay off until MoveFoodToRole turns them on, so no eating animation can
		// play while dishes are still being collected.
		for (int i = 0; i < objContainers.Length; i++)
		{
			objContainers[i].sushiToEat.animator.enabled = false;
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void PushSushi(GameObject obj)
	{
		// Callers must push no more dishes than there are containers, because curIndex is not
		// checked against the array length.
		obj.transform.SetParent(objContainers[curIndex].sushiToEat.transform,true);
		curIndex++;
	}
	
	public GameObject GetSushi()
	{
		if(removeIndex<objContainers.Length){
			GameObject food = objContainers[removeIndex].sushiToEat.gameObject;
			food.transform.localPosition = Vector3.zero;
			food.transform.localScale = new Vector3(1,1,1);
			food.transform.GetChild(0).localPosition = Vector3.zero;
			removeIndex++;
			return food;
		}
		return null;
	}

	public void ReadyToBeEat(){
		for (int i = 0; i < objContainers.Length; i++)
		{
			GameObject food = objContainers[i].sushiToEat.gameObject;
			food.transform.SetParent(objContainers[i].transform,true);
		}
    }

	public void MoveFoodToRole(){
		Debug.Log("移动到盘中,激活动画器");
		for (int i = 0; i < objContainers.Length; i++)
		{
			var container = objContainers[i].gameObject;
			// Container i sits i units to the right of the diner. For example, container 2 goes to
			// the diner's position plus (2, -0.28) plus offset.
			container.transform.position = ResturantRole.Instance.transform.position + Vector3.right * i + Vector3.down * 0.28f + ResturantRole.Instance.offset;
			objContainers[i].sushiToEat.transform.localScale = new Vector3(1,1,1);
			objContainers[i].sushiToEat.transform.GetChild(0).localScale = new Vector3(0.2f, 0.2f, 0.2f);
			objContainers[i].sushiToEat.transform.GetChild(0).localPosition = Vector3.zero;
			Debug.Log(container.name);
			objContainers[i].sushiToEat.animator.enabled = true;
		}
		
	}

	public void MoveFoodToMouth()
	{
		// Each call moves on to the next container, and SushiToEat sets the eat flag 0.5 s later.
		objContainers[curMoveFood].sushiToEat.ReadyToEat();
		objContainers[curMoveFood].transform.position
			= ResturantRole.Instance.transform.position + Vector3.down * 0.28f + ResturantRole.Instance.offset;
		curMoveFood++;
	}
}
