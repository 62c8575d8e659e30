// Stand-in for the Unity engine's assets and media: ScriptableObject, Sprite, audio, renderers, Resources.
using System;

namespace UnityEngine;

public class ScriptableObject : Object
{
    public static T CreateInstance<T>() where T : ScriptableObject => (T)Activator.CreateInstance(typeof(T), true);
}

public sealed class Sprite : Object
{
    public Sprite(string _name) => name = _name;

    public Rect rect => new(0f, 0f, 100f, 100f);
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

// Audio runs on unscaled time.
public class AudioSource : Behaviour
{
    public AudioClip clip;
    public float volume = 1f;
    public bool loop;
    public bool mute;
    private bool playing;
    private float playStart;

    public bool isPlaying => playing && (loop || clip is null || Time.unscaledTime - playStart < clip.length);

    public void Play()
    {
        if (clip is null) return;
        playing = true;
        playStart = Time.unscaledTime;
        printSound(clip);
    }

    public void Stop() => playing = false;

    public void PlayOneShot(AudioClip _clip)
    {
        if (_clip is not null) printSound(_clip);
    }

    private void printSound(AudioClip _clip)
    {
        if (!mute) EngineHost.Print("sound: " + _clip.name);
    }
}

public class Renderer : Component
{
    // Stub-own: unscaled size.
    public Vector2 Size = new(100f, 100f);

    public Bounds bounds => new(transform.position, new Vector3(Size.x * transform.localScale.x, Size.y * transform.localScale.y, 0f));
}

public class SpriteRenderer : Renderer
{
    public Color color = Color.white;
    public Sprite sprite;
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
