// The street's menus, added to 寿司游戏入口: the mini-game entries (SmallGameEnter,
// UIMiniGameMgr), More with its store links (UIMoreMgr, UI_More, UI_LikeUs), About us and the
// privacy scroll (UIAboutUsMgr).
using UnityEngine;
using UnityEngine.UI;
using static Example.Kit;

namespace Example
{
    public static class Hub
    {
        /// <summary>
        /// Meal.Register also adds a builder under this name; Kit.Scene appends both to one list,
        /// so a single load builds the street and these menus after Base.
        /// </summary>
        public static void Register() => Scene("寿司游戏入口", () =>
        {
            GameObject ui = Ui("菜单").Add<Canvas>().gameObject;
            // The mini-game list starts hidden; its two buttons are its children.
            GameObject all = Ui("小游戏列表", ui).Off();
            ui.Add<SmallGameEnter>(e =>
            {
                // Set writes the field by name through reflection; a misspelled name makes
                // GetField return null and SetValue throw.
                Set(e, "_all", all);
                Set(e, "_btnEnter", Ui("小游戏", ui).Add<Button>());
                Set(e, "_btnYaoWan", Ui("药丸", all).Add<Button>());
                Set(e, "_btnShouSi", Ui("寿司", all).Add<Button>());
            });
            GameObject mini = Ui("迷你游戏", ui);
            ((RectTransform)mini.transform).anchoredPosition = new Vector2(-300, 0);
            mini.Add<UIMiniGameMgr>(m =>
            {
                Set(m, "_btnRotater", Ui("药丸游戏", mini).Add<Button>());
                Set(m, "_btnSushi", Ui("迷宫游戏", mini).Add<Button>());
            });

            GameObject more = Ui("更多", ui);
            more.Add<Button>();
            UI_More apps = ui.Add<UI_More>();
            UI_LikeUs like = ui.Add<UI_LikeUs>();
            // Each item is a button made with its click action already attached.
            Transform[] items = { Btn("推荐", more, () => apps.GoToApp("com.example.sushi")).transform, Btn("好评", more, like.LikeUs).transform };
            Transform[] spots = { Ui("推荐位", more).transform, Ui("好评位", more).transform };
            // The two spots sit 120 units apart below the More button: y = -120 for i = 0 and -240
            // for i = 1.
            for (int i = 0; i < 2; i++) spots[i].localPosition = new Vector3(0, -120 * (i + 1), 0);
            more.Add<UIMoreMgr>(m =>
            {
                Set(m, "_Items", items);
                Set(m, "_trans", spots);
                Set(m, "_goMiniGame", mini);
            });

            // These two buttons get no listener here.
            Ui("关于我们", ui).Add<Button>();
            Ui("隐私协议", ui).Add<Button>();
            // The privacy scroll starts hidden; its close button is its child.
            GameObject scroll = Ui("隐私条款", ui).Off();
            ui.Add<UIAboutUsMgr>(a =>
            {
                Set(a, "_btnClose", Ui("关闭协议", scroll).Add<Button>());
                Set(a, "_goScroll", scroll);
            });
        });
    }
}
