/*
 * When a trigger tagged PsCol is entered, stops the first particle system, starts the second and
 * plays a completion sound, so the array needs at least two entries.
 */
using UnityEngine;

public class PsCol : MonoBehaviour
{
    [SerializeField] private ParticleSystem[] _psArr = null;

    // Start is called before the first frame update
    void Start()
    {        
    }

    // Update is called once per frame
    void Update()
    {        
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.tag == "PsCol")
        {
            _psArr[0].Stop();
            _psArr[1].Play();
            Singleton<AudioManager>.Instance.PlayEffect("完成", false);
        }
    }
}
