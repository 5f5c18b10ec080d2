/*
 * Lazily finds and caches the scene's instance of T.
 */
using UnityEngine;

public class SingletonBehaviour<T> : MonoBehaviour where T : MonoBehaviour 
{
    protected static T _instance;

    public static T instance
    {
        get
        {
            // A destroyed cached object also compares as null, which triggers a new search. If
            // none exists, an error is logged and null is returned.
            if (_instance == null)
            {
                _instance = (T)FindObjectOfType(typeof(T));

                if (_instance == null)
                {
                    Debug.LogError("An instance of " + typeof(T) + 
                        " is needed in the scene, but there is none.");
                }

            }

            return _instance;
        }
    }

}
