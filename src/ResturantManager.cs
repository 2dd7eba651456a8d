/*
 * Restaurant singleton holding the waiter armature, the menu object and the free seats. Roles take
 * seats from it, and it shows or hides the menu and plays the waiter's one-shot welcome.
 */
using System.Collections.Generic;
using UnityEngine;
using DragonBones;

public class ResturantManager : Singleton<ResturantManager>
{
    public UnityArmatureComponent boneCatWaiter;
    public GameObject objMenu;
    public List<GameObject> listSeats = new List<GameObject>();
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public GameObject GetRandomSeat()
    {
        // The picked seat is removed, so it is not handed out again; once the list is empty, the
        // indexing throws.
        int index = Random.Range(0, listSeats.Count);
        GameObject obj = listSeats[index];
        listSeats.RemoveAt(index);
        return obj;
    }

    public void ShowMenu()
    {
        objMenu.SetActive (true);
    }

    public void CloseMenu()
    {
        objMenu.SetActive(false);
    }

    public void PlayWelcome()
    {
        boneCatWaiter.animation.Play("Welcome", 1);
    }
}
