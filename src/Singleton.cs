using UnityEngine;

/// <summary>
/// Inherit from this base class to create a singleton.	
/// e.g. public class MyClassName : Singleton<MyClassName> {}
/// </summary>

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    /// <summary>
    /// Access singleton instance through this propriety.
    /// </summary>
    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (T)FindObjectOfType(typeof(T));
            }

            // Auto create instance when it is null.
            if (instance == null)
            {
                GameObject go = new GameObject(typeof(T).ToString());
                instance = go.AddComponent<T>();
            }

            if (Application.isEditor && !Application.isPlaying)
            {
                Destroy(instance);
                instance = null;
                return null;
            }   

            return instance;
        }
    }

    protected void RemoveInstance()
    {
        Destroy(instance);
        instance = null;
    }

    /// <summary>
    /// Indicates whether the instance exist or not.
    /// </summary>
    public static bool exists
    {
        get { return instance != null; }
        set { }
    }
}
