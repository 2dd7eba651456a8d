// 剁菜: the dish's chopping board, loaded by Plating_LoadData, chopped by taps.
using UnityEngine;
using static Example.Kit;

namespace Example
{
    public static class Chop
    {
        /// <summary>
        /// The same board prefab serves both 煎饺 and 蒸饺, the two dishes whose phases in Kit.Dishes
        /// include 剁菜.
        /// </summary>
        public static void Register() => CookingScene("剁菜", () =>
        {
            GameObject meat = Board();
            Obj("装载").Add<Plating_LoadData>(d => d.platingData = new[]
            {
                new PlatingDishData { dishName = "煎饺", prefObj = meat },
                new PlatingDishData { dishName = "蒸饺", prefObj = meat },
            });
        });

        static GameObject Board()
        {
            GameObject go = Obj("肉馅");
            // Taps are read on this 4×3 board child, not on the root that carries
            // FoodMake_CutFood.
            GameObject board = Obj("砧板", 0, 0, go);
            board.Box(4, 3);
            go.Add<FoodMake_CutFood>(c =>
            {
                c.objTouch = board;
                c.mask = 1;
                c.boneFood = Obj("肉", 0, 0, go).Bones();
                c.boneKnife = Obj("刀", 1, 1, go).Bones();
                // One particle system is shared by both phases.
                ParticleSystem effect = Obj("碎末", 0, 0, go).Add<ParticleSystem>();
                // Two phases of three cuts each, so six taps chop the filling.
                c.cutFoodPhases = new[]
                {
                    new CutFoodPhase { foodAnimationName = "剁1", knifeAnimationName = "刀1", cutTimes = 3, effect = effect },
                    new CutFoodPhase { foodAnimationName = "剁2", knifeAnimationName = "刀2", cutTimes = 3, effect = effect },
                };
            });
            return Prefab(go);
        }
    }
}
