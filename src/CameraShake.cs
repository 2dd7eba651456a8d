/*
 * Each frame sets the camera background to colors[saved Level mod 5], so colors needs five
 * entries; ReturnToDefault clears the animator's move flag.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    public Color[] colors;
    public void ReturnToDefault()
    {
        gameObject.GetComponent<Animator>().SetBool("move", false);
    }
    void Update()
    {

        int level = PlayerPrefs.GetInt("Level") % 5;
        GetComponent<Camera>().backgroundColor = colors[level];
    }




}
