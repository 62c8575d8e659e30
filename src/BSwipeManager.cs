/*
 * Turns single-finger touch input into swipe events sent through three static delegates: started
 * when one finger goes down, moved each frame along the larger axis, and ended when no finger
 * remains. Each Update first calls checkInputActive, which sets or clears the static touchActive
 * flag and records the reference position. Update then reports the delta since that position and
 * moves the reference forward. All state is static and shared by every subscriber, and the
 * component itself is a singleton created on first access.
 */
using UnityEngine;

// Singleton class
public class BSwipeManager : MonoBehaviour {
    private static BSwipeManager instance = null;

    public static BSwipeManager Instance
    {
        get
        {
            // Created on first access; OnDestroy clears the field, so the next access creates a
            // new one.
            if (instance == null)
                instance = SingletonScriptGenerator.Create<BSwipeManager>();

            return instance;
        }
    }

    // Our handlers
    public delegate void OnSwipeMotion(Vector2 _amount);
    public static OnSwipeMotion HandleSwipeStarted = null;
    public static OnSwipeMotion HandleSwipeMoved = null;
    public static OnSwipeMotion HandleSwipeEnded = null;

    static Vector2 positionLastActiveFrame;
    static bool touchActive;

    void OnDisable()
    {
        // Disabling drops an active swipe without raising HandleSwipeEnded.
        touchActive = false;
    }

	void OnDestroy ()
    {
        instance = null;
	}
	
	void Update ()
    {
        checkInputActive();
        if (touchActive && HandleSwipeMoved != null)
        {
            // Get our input
            Vector2 touchPos = inputPos;
            float deltaX = touchPos.x - positionLastActiveFrame.x;
            float deltaY = touchPos.y - positionLastActiveFrame.y;

            // Only the larger axis is reported. Equal sizes report nothing, including the zero
            // delta on the frame a touch starts, since checkInputActive has just stored that same
            // position.
            if (Mathf.Abs(deltaX) > Mathf.Abs(deltaY))
                HandleSwipeMoved(Vector2.right * deltaX);
            if (Mathf.Abs(deltaY) > Mathf.Abs(deltaX))
                HandleSwipeMoved(Vector2.up * deltaY);

            positionLastActiveFrame = touchPos;
        }
	}

    static void checkInputActive()
    {
        int newTouchCount = 0;
        foreach (var t in Input.touches)
        {
            if(t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled)
                ++newTouchCount;
        }
        // With two or more live fingers neither branch runs, so the current swipe state carries
        // on.
        if (newTouchCount == 1)
            onTouchStart();
        else if(newTouchCount == 0)
            onTouchEnd();
        // A finger lifted while another stays: the swipe goes on from the remaining finger.
        if (newTouchCount > 0 && newTouchCount < Input.touches.Length)
            positionLastActiveFrame = inputPos;
    }

    static void onTouchStart()
    {
        if (!touchActive)
        {
            touchActive = true;
            positionLastActiveFrame = inputPos;
            if (HandleSwipeStarted != null)
                HandleSwipeStarted(Vector2.zero);
        }
    }

    static void onTouchEnd()
    {
        if (touchActive)
        {
            touchActive = false;
            // With no HandleSwipeMoved subscriber, Update never moves the stored position, so this
            // delta covers the whole swipe from its start; otherwise it covers only the last
            // frame.
            if (HandleSwipeEnded != null)
                HandleSwipeEnded(inputPos - positionLastActiveFrame);
        }
    }

    /// <summary>
    /// The first finger still down, else the first that lifted.
    /// </summary>
    static Vector2 inputPos
    {
        get
        {
            foreach (var t in Input.touches)
            {
                if (t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled)
                    return t.position;
            }
            return Input.touches[0].position;
        }
    }
}
