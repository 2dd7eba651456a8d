/*
 * Holds a background object and a SushiToEat reference, both set from outside through the public
 * fields.
 */
using UnityEngine;

public class Container : MonoBehaviour
{    
    public GameObject objBG = null;
    public SushiToEat sushiToEat = null;

    // Start is called before the first frame update
    void Start()
    {
     
    }

    // Update is called once per frame
    void Update()
    {        
    }
}
