using UnityEngine;

public static class SingletonScriptGenerator
{
    /// <summary>
    /// Makes a new object named after T holding a T, kept across scene loads.
    /// </summary>
    public static T Create<T>() where T : MonoBehaviour
    {
        GameObject go = new GameObject(typeof(T).Name);
        T script = go.AddComponent<T>();
        Object.DontDestroyOnLoad(go);

        return script;
    }
}
