using UnityEngine;

/// <summary>
/// The one T in the scene; when there is none, a new object named after T holds it and is kept
/// across scene loads.
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance()
    {
        if (!instance)
        {
            instance = FindObjectOfType<T>();
        }
        if (!instance)
        {
            GameObject go = new GameObject(typeof(T).Name);
            instance = go.AddComponent<T>();
            DontDestroyOnLoad(go);
        }
        return instance;
    }
}
