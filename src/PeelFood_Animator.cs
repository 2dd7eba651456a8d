/*
 * Animator event receiver: Appear shows a rotate-right touch tip offset 1.3 units to the right,
 * and Disappear finishes the parent PeelFood.
 */
using UnityEngine;

public class PeelFood_Animator : MonoBehaviour
{

    private void Appear()
    {
        Singleton<Tips_Touch>.Instance.Show(transform.position, MoveType.rotateRight, new Vector2(1.3f, 0));
    }

    private void Disappear()
    {
        transform.parent.GetComponent<PeelFood>().FinishedCut();
    }
}
