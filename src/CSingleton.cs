/*
 * Lazily creates one shared component of type T on a new persistent GameObject named after the
 * type, so subclasses gain a static Instance.
 */
using UnityEngine;

public class CSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance = default(T);

    public static T Instance
    {
        get
        {
            if (CSingleton<T>.instance == null)
            {
                GameObject temp = new GameObject(typeof(T).ToString());
                CSingleton<T>.instance = temp.AddComponent<T>();
                DontDestroyOnLoad(temp);
            }

            return CSingleton<T>.instance;
        }
    }

    /// <summary>
    /// Calling this only forces that creation early.
    /// </summary>
    public static T Create()
    {
        return Instance;
    }
}
