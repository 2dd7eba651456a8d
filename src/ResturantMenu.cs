/*
 * Animated menu book with two paging schemes that share curPage. NextPage and PreviousPage treat
 * curPage as 1-based: each plays a turn clip named in nextPageName or previousPageName and hides
 * every dish page. FinishedAnimation then plays the matching _Finish clip; when that ends, it
 * shows objDishPages[curPage - 1] and returns to showOver. TurnLeft and TurnRight swap objPages
 * directly, using curPage as a 0-based index, with no animation. Start registers the listener
 * before turning to the first page.
 */
using UnityEngine;
using DragonBones;
using UnityEngine.UI;

public class ResturantMenu : Singleton<ResturantMenu>
{
    public GameObject[] objDishPages;
    public UnityArmatureComponent book;
    public Button btnNextPage;
    public Button btnPreviousPage;

    public string[] nextPageName;
    public string[] previousPageName;

    public GameObject[] objPages;
    private int curPage = 0;
    public GameObject objCurPage;

    enum MenuState
    {
        wait,
        turningPrevious,
        turningNext,
        turnOver,
        showing,
        showOver,
    }

    /// <summary>
    /// Starting at showOver lets the NextPage call in Start through: curPage goes from 0 to 1 and
    /// the first turn plays.
    /// </summary>
    private MenuState menuState = MenuState.showOver;

    // Use this for initialization
    void Awake()
    {       
    }

    void Start()
    {              
        book.AddEventListener(EventObject.COMPLETE, FinishedAnimation);
        NextPage();      
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void TurnLeft()
    {
        // TurnLeft and TurnRight keep curPage between 0 and objPages.Length - 1, for example 0 to
        // 2 for three pages.
        if (curPage <= 0)
        {
            Debug.Log("已经是第一页");
            return;
        }
        curPage--;
        objCurPage.SetActive(false);
        objPages[curPage].SetActive(true);
        objCurPage = objPages[curPage];
    }

    public void TurnRight()
    {
        if (curPage >= objPages.Length - 1)
        {
            Debug.Log("已经是最后一页");
            return;
        }
        curPage++;
        objCurPage.SetActive(false);
        objPages[curPage].SetActive(true);
        objCurPage = objPages[curPage];
    }

    public void PreviousPage()
    {
        // Calls during a running turn are ignored; only showOver lets one through.
        if (menuState != MenuState.showOver)
        {
            return;
        }
        // Steps back, then clamps. From page 1, curPage drops to 0, is reset to 1 and nothing
        // plays. From page 2, it drops to 1 and previousPageName[0] plays.
        curPage--;
        if (curPage < 1)
        {
            curPage = 1;
            Debug.Log("已经是第一页了");
            return;
        }
        book.animation.Play(previousPageName[curPage - 1], 1);
        Debug.Log(curPage);
        foreach (GameObject obj in objDishPages)
        {
            obj.SetActive(false);
        }
        menuState = MenuState.turningPrevious;
    }

    public void NextPage()
    {
        if (menuState != MenuState.showOver)
        {
            return;
        }
        // The sound plays before the bound check, so it also plays when no turn happens.
        Singleton<AudioManager>.Instance.PlayEffect("菜单");
        curPage++;
        // With three names, page 3 becomes 4, is clamped back to 3, and the method returns.
        if (curPage > nextPageName.Length)
        {
            curPage = nextPageName.Length;
            Debug.Log("已经是最后一页了");
            return;
        }
        book.animation.Play(nextPageName[curPage - 1], 1);
        Debug.Log(curPage);
        foreach (GameObject obj in objDishPages)
        {
            obj.SetActive(false);
        }
        menuState = MenuState.turningNext;
    }

    public void SelectDish(string dishName)
    {               
        GameObject goRole = Singleton<ResturantRole>.Instance.gameObject;
        Singleton<DataManager>.Instance.SaveRoleTransform(goRole.transform.position, goRole.transform.localScale, goRole.transform.localRotation);
        Singleton<DataManager>.Instance.SaveSelectDish(dishName);
    }

    private void FinishedAnimation(string type, EventObject eventObj)
    {
        switch (type)
        {
            case EventObject.COMPLETE:
                switch(menuState)
                {
                    case MenuState.turningNext:
                        // Each turn is two clips. The base clip's completion starts its _Finish
                        // clip once, and only that completion reveals the page, so objDishPages
                        // needs an entry for every page number.
                        if (eventObj.animationState.name == nextPageName[curPage - 1])
                        {
                            book.animation.Play(nextPageName[curPage - 1] + "_Finish", 1);
                        }
                        else if (eventObj.animationState.name == (nextPageName[curPage - 1] + "_Finish"))
                        {
                            objDishPages[curPage - 1].SetActive(true);
                            menuState = MenuState.showOver;
                        }
                        break;
                    case MenuState.turningPrevious:
                        if (eventObj.animationState.name == previousPageName[curPage - 1])
                        {
                            book.animation.Play(previousPageName[curPage - 1] + "_Finish", 1);
                        }
                        else if (eventObj.animationState.name == (previousPageName[curPage - 1] + "_Finish"))
                        {
                            objDishPages[curPage - 1].SetActive(true);
                            menuState = MenuState.showOver;
                        }
                        break;
                }
                break;
        }
    }
}
