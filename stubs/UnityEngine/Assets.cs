// Stand-in for the Unity engine's assets and media: ScriptableObject, Sprite, audio, renderers, Resources.
using System;

namespace UnityEngine;

public class ScriptableObject : Object
{
    /// <summary>
    /// This builds the object through its constructor and calls neither Awake nor OnEnable, while
    /// Unity's CreateInstance calls both.
    /// </summary>
    public static T CreateInstance<T>() where T : ScriptableObject => (T)Activator.CreateInstance(typeof(T), true);
}

public sealed class Sprite : Object
{
    public Sprite(string _name) => name = _name;
}

public sealed class AudioClip : Object
{
    public AudioClip(string _name, float _length = 1f)
    {
        name = _name;
        length = _length;
    }

    public float length { get; }
}

public class AudioSource : Behaviour
{
    public AudioClip clip;
    public float volume = 1f;
    public bool mute;

    public void Play()
    {
        if (clip is not null && !mute) EngineHost.Print("sound: " + clip.name);
    }
}

public class Renderer : Component
{
    // Stub-own: unscaled size.
    public Vector2 Size = new(100f, 100f);

    /// <summary>
    /// The box is centred on the world position and sized from Size and localScale only, so
    /// rotation and parent scale are ignored; Unity's bounds are the world-space box around what is
    /// drawn.
    /// </summary>
    public Bounds bounds => new(transform.position, new Vector3(Size.x * transform.localScale.x, Size.y * transform.localScale.y, 0f));
}

public class SpriteRenderer : Renderer
{
    public Color color = Color.white;
}

public class MeshRenderer : Renderer
{
}

public static class Resources
{
    public static T Load<T>(string _path) where T : Object => EngineHost.resources.TryGetValue(_path, out Object asset) ? asset as T : null;

    public static ResourceRequest LoadAsync<T>(string _path) where T : Object => new(Load<T>(_path));

    public static AsyncOperation UnloadUnusedAssets() => new();
}
