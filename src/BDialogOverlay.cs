/// <summary>
/// Shows the lines of a DialogueBuilder; a tap moves to the next line. Active only while a
/// dialogue is on screen.
/// </summary>
public class BDialogOverlay : BBaseOverlay
{
    public static BDialogOverlay Instance { get; private set; }

    protected override void Awake()
    {
        base.Awake();
        Instance = this;
    }

    private void OnDestroy()
    {
        Instance = null;
    }
}
