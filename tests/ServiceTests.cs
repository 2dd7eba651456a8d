/*
 * Calls the shared singletons directly once a scene has started: the hint and finger animations,
 * the ad object, the sound manager, the delayed-action helper and the scene loader. Each test
 * starts 剁菜 with Play.New and waits 0.1 s before it touches them. The asserts check transforms,
 * the animations that are playing, and how many times a line appears in the log.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ServiceTests
{
    [Fact]
    public void HintsShowEachKindAndClonesCloseByName()
    {
        Play.New("剁菜", "煎饺", "wait 0.1");
        Tips_Touch tips = Tips_Touch.Instance;
        Animation tip = tips.animationTip;
        // Each move type sets the hint's rotation: left turns it to z 270, up to z 180, and the
        // rotate types turn it on y and use the rotate-arrow sprite instead.
        tips.Show(new Vector2(1, 2), MoveType.left);
        Assert.Equal(new Vector3(1, 2, 0), tips.transform.position);
        Assert.Equal(270, tips.transform.eulerAngles.z);
        Assert.Equal("提示移动", tip.playing);
        tips.Show(Vector2.zero, MoveType.up);
        Assert.Equal(180, tips.transform.eulerAngles.z);
        tips.Show(Vector2.zero, MoveType.rotateLeft);
        Assert.Equal(("提示旋转", 180f), (tip.playing, tips.transform.eulerAngles.y));
        Assert.Same(tips.spRotateArrow, tip.GetComponent<SpriteRenderer>().sprite);
        // The static finger takes the 30 degree angle itself and leaves the hint at z 0; a click
        // hint hides the finger again.
        tips.ShowStaticFinger(Vector2.one, Vector2.one, 30);
        Assert.True(tips.objFinger.activeSelf);
        Assert.Equal((30f, 0f), (tips.objFinger.transform.eulerAngles.z, tips.transform.eulerAngles.z));
        tips.ShowClick(Vector2.zero);
        Assert.Equal("提示点击", tip.playing);
        Assert.False(tips.objFinger.activeSelf);

        // The array form adds Tip children, and the named form groups its click animation under a
        // child called 装饰.
        tips.ShowClicksOnPos(new[] { Vector2.zero, Vector2.one }, Color.gray);
        tips.ShowClicksOnPos(new Vector2(3, 0), Vector2.up, "装饰");
        Assert.Equal(new Vector3(1, 2, 0), tips.transform.Find("Tip1").position);
        Assert.Equal("提示点击", tips.transform.Find("装饰").GetChild(0).GetComponent<Animation>().playing);
        // Closing by name removes that group only after a frame has passed, which is why the wait
        // comes before the Null check; Close and CloseAllClickTips then remove every Tip child and
        // hide the main animation.
        tips.CloseOneTip("装饰");
        Play.Do("wait 0.1");
        Assert.Null(tips.transform.Find("装饰"));
        tips.CloseAllClickTips();
        tips.Close();
        Play.Do("wait 0.1");
        Assert.Equal(0, tips.transform.Cast<Transform>().Count(t => t.name.StartsWith("Tip")));
        Assert.False(tip.gameObject.activeSelf);

        // After 0.5 s the rotate hint's finger lies 1.414 (√2) from 0.5 0, but is not at 1.5 1,
        // the point where it would be if the finger moved in a straight line.
        tips.Show(Vector2.zero, MoveType.rotateRight);
        Play.Do("wait 0.5");
        Transform finger = Finger_Tips.Instance.transform;
        Assert.Equal(1.414f, ((Vector2)finger.position - new Vector2(0.5f, 0)).magnitude, 2);
        Assert.NotEqual(new Vector3(1.5f, 1, 0), finger.position);
        Finger_Tips.Instance.CloseFinger();
        // Moving 0 to 4 over 1 s, the finger is near x 2 at 0.5 s and back between x 0 and 1 at
        // 1.1 s; after CloseFinger it is hidden within 0.5 s and does not move on.
        Finger_Tips.Instance.ShowFinger(Vector2.zero, new Vector2(4, 0), 1);
        Play.Do("wait 0.5");
        Assert.Equal(2, finger.position.x, 1);
        Play.Do("wait 0.6");
        Assert.InRange(finger.position.x, 0, 1);
        Finger_Tips.Instance.CloseFinger();
        Play.Do("wait 0.5");
        Assert.False(finger.gameObject.activeSelf);
        Assert.InRange(finger.position.x, 0, 1);
    }

    [Fact]
    public void OneKeptAdObjectAsksTheActivityUnlessAdsAreOff()
    {
        Play.New("剁菜", "煎饺", "wait 0.1");
        UI_ShowAd ad = UI_ShowAd.Instance;
        // Each Show, whatever its flag, calls the activity once, so two calls log two lines.
        ad.Show(false);
        ad.Show(true);
        Assert.Equal(2, Play.Log.Split('\n').Count(l => l == "[android] ShowOppoAD()"));
        // The second ad object and the scene load leave the first instance as the only one.
        new GameObject("广告").AddComponent<UI_ShowAd>();
        Play.Do("load 寿司游戏入口\nwait 0.1");
        Assert.Same(ad, UI_ShowAd.Instance);
        Assert.Single(Engine.Objects(), o => o.GetComponent<UI_ShowAd>() != null);
        // With ads switched off, Show prints 已禁止广告 and does not call the activity, so the count
        // stays at two.
        ad.isShowAd = false;
        ad.Show(false);
        Play.Saw("已禁止广告");
        Assert.Equal(2, Play.Log.Split('\n').Count(l => l == "[android] ShowOppoAD()"));
    }

    [Fact]
    public void KeptLoaderCoversStopsSoundsAndLoadsAfterASecond()
    {
        Play.New("剁菜", "煎饺", "wait 0.1");
        AudioManager audio = AudioManager.Instance;
        // Asking for the BGM already playing does not start it again, so its line appears only
        // once.
        audio.PlayBGM("BGM");
        audio.PlayBGM("BGM");
        audio.PlayEffect("煎", true);
        audio.PlayEffect("风扇", true);
        audio.StopEffect("风扇");
        Play.Saw("[sound] BGM (loop)", "[sound] 煎 (loop)", "[sound] 风扇 (loop)", "[sound stop] 风扇");
        Assert.Single(Play.Log.Split((char)10), l => l == "[sound] BGM (loop)");
        // The delayed action is queued before the load and is checked later never to run.
        WaitToDoSomething.Instance.DoThis(2, () => Debug.Log("不该做的事"));
        SceneLoader.Instance.LoadScene("餐馆内部");
        // The mask shows at once; effects keep playing for about 1 s, then stop just before the
        // scene loads, and the one loader object remains.
        Assert.True(Play.Find("遮罩").activeSelf);
        Play.Do("wait 0.9");
        Play.NotSaw("[sound stop] 煎");
        Play.Do("wait 0.2");
        Play.Saw("[sound stop] 煎", "[scene] 餐馆内部");
        Assert.Single(Engine.Objects(), o => o.GetComponent<SceneLoader>() != null);
        Play.Do("wait 1.5");
        Assert.False(Play.Find("遮罩").activeSelf);
        Play.NotSaw("不该做的事");
        // A new BGM stops the old one before it starts.
        audio.PlayBGM("小游戏BGM");
        Play.Saw("[sound stop] BGM", "[sound] 小游戏BGM (loop)");
    }
}
