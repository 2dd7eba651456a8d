// 烤菠萝: roasting the pineapple. Push the tray into the oven (SETUP_PINEAPPLE, the hand
// shows), swipe the door shut (a FoodMake_Touch that posts CLOSE_ROAST_BOX), then press 开关: the
// dial turns for 10 s and the pineapple comes out roasted.
using UnityEngine;
using static Example.Kit;

namespace Example
{
    public static class Roast
    {
        public static void Register() => CookingScene("烤菠萝", () =>
        {
            GameObject box = Obj("烤箱", 0, 1), hand = Obj("手", 0, 1, box).Off();
            hand.Look();
            RoastBox roast = box.Add<RoastBox>(r => { r.sr = box.Look(); r.spOpen = Art(); r.spClose = Art(); r.objHand = hand; r.closeOrder = 2; });
            GameObject door = Obj("关门"), touch = Obj("烤箱门", 0, 1, door).Off();
            touch.Box(4, 3);
            door.Add<FoodMake_Touch>(t =>
            {
                t.mask = 1;
                t.audioName = "刺";
                t.listenNotifyEventType = "SETUP_PINEAPPLE";
                t.postNotifyEventType = "CLOSE_ROAST_BOX";
                t.bone = Obj("门", 0, 1, door).Bones();
                t.phaseData = new[] { new WrapDumpingPhaseData { objTouch = touch, animationName = "关门", finishedAnimationName = "关好", moveLength = 2, moveType = MoveType.down } };
            });

            GameObject tray = Obj("烤盘", 0, -3), edge = Obj("盘沿", 0, -3.5f, tray), pineapple = Obj("菠萝", 0, -3, tray);
            edge.Box(3, 1);
            tray.Add<Roast_Dish>(d => { d.objTouch = edge; d.mask = 1; d.maxMoveDis = 2; });
            pineapple.Add<Roast_PineappleBox>(p => { p.sr = pineapple.Look(); p.spNormal = Art(); p.spRoast = Art(); });

            GameObject dial = Obj("计时器", 6, 3);
            dial.Add<UI_Countdown>(c => c.arrow = Obj("指针", 6, 3, dial));
            Stove.At(Btn("开关", GameObject.Find("UI"), roast.StartRoast), 6, 1);
        });
    }
}
