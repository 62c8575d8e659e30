// Stand-in for 2D Toolkit (tk2d): its camera's native resolution, sprites with color and bounds, and the sprite animator's clock.
using UnityEngine;

public class tk2dCamera : MonoBehaviour
{
    private static tk2dCamera instance;

    public int nativeResolutionWidth = 960;
    public int nativeResolutionHeight = 640;

    /// <summary>Set in Awake, or the first active one in the scene when asked before that.</summary>
    public static tk2dCamera Instance
    {
        get
        {
            if (instance == null)
                instance = FindObjectOfType<tk2dCamera>();
            return instance;
        }
    }

    private void Awake() => instance = this;
}

public class tk2dBaseSprite : MonoBehaviour
{
    public Color color = Color.white;

    /// <summary>Stub-own: the sprite's size in units at scale 1.</summary>
    public Vector2 Size = new Vector2(100f, 100f);

    /// <summary>Centered on the transform's position, Size times localScale.</summary>
    public Bounds GetBounds() => new Bounds(transform.position, new Vector3(Size.x * transform.localScale.x, Size.y * transform.localScale.y, 0f));
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    /// <summary>Stub-own: seconds of the current clip played so far.</summary>
    public float ClipTime { get; private set; }

    public void UpdateAnimation(float _deltaTime) => ClipTime += _deltaTime;
}
