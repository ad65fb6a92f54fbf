using UnityEngine;

/// <summary>
/// Prevent multiple instances of the persistent singleton objects (e.g. canvas)
/// </summary>
public class PersistentObject : MonoBehaviour
{
    /// <summary>
    /// Keeps track of the most basic instances (e.gcanvas) 
    /// </summary>
    private static bool _initialized = false;

    /// <summary>
    /// Awake is called when the script instance is being loaded.
    /// </summary>
    void Awake()
    {
        if (_initialized)
        {
            Destroy(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
            _initialized = true;
        }
    }
}
