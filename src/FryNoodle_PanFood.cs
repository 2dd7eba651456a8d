/*
 * Each frame, sets this sprite's alpha to the shared CookDumpling_WorkProgress value, so the food
 * shows more as cooking advances.
 */
using DragonBones;
using UnityEngine;

public class FryNoodle_PanFood : MonoBehaviour
{
    private SpriteRenderer sr;

    private void Start()
    {
        sr = GetComponent<SpriteRenderer>();
    }

    private void Update()
    {
        var color = sr.color;
        color.a = Singleton<CookDumpling_WorkProgress>.Instance.GetProgress();
        sr.color = color;
    }
}
