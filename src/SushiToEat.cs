/*
 * Plays a dish's eating animation half a second after it is sent to the mouth, and destroys the
 * dish when EatOver is called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class SushiToEat : MonoBehaviour
{
	public Animator animator;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	//面对食物
	public void ReadyToEat(){
		// The animator's eat flag is set after 0.5 s instead of straight away.
		StartCoroutine(WaitToTouch(0.5f));
	}


	//食物到达嘴边
	private void MoveToMouth()
	{
		animator.SetBool("eat",true);

	}

	//等待食物到达嘴边
	IEnumerator WaitToTouch(float seconds)
	{
		yield return new WaitForSeconds(seconds);
		MoveToMouth();
	}

	//吃完后销毁
	public void EatOver()
	{
		DestroyObject(this.gameObject);
	}
}
