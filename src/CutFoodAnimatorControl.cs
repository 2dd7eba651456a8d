/*
 * Receives Animator events on a child and forwards them to the parent's CutFood: Appear starts
 * cutting and Disappear ends it.
 */
using UnityEngine;
public class CutFoodAnimatorControl : MonoBehaviour
{
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    void Appear()
    {
        transform.parent.GetComponent<CutFood>().Init();
    }

    void Disappear()
    {
        transform.parent.GetComponent<CutFood>().FinishedCut();
    }
}
