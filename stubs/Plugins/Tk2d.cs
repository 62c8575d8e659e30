// Stand-in for 2D Toolkit (tk2d): camera, sprites, sprite animator.
using UnityEngine;

public class tk2dCamera : MonoBehaviour
{
    private static tk2dCamera instance;

    public int nativeResolutionWidth = 960;
    public int nativeResolutionHeight = 640;

    // Set in Awake, or the first one found before that.
    public static tk2dCamera Instance
    {
        get
        {
            if (instance == null) instance = FindObjectOfType<tk2dCamera>();
            return instance;
        }
    }

    private void Awake() => instance = this;
}

public class tk2dBaseSprite : MonoBehaviour
{
    public Color color = Color.white;

    // Stub-own: size at scale 1.
    public Vector2 Size = new(100f, 100f);

    public Bounds GetBounds() => new(transform.position, new Vector3(Size.x * transform.localScale.x, Size.y * transform.localScale.y, 0f));
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dSpriteAnimator : MonoBehaviour
{
    // Stub-own.
    public float ClipTime { get; private set; }

    public void UpdateAnimation(float _deltaTime) => ClipTime += _deltaTime;
}
