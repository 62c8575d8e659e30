using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lets the player swap to another unlocked girl; opened by tapping the portrait. On a new save it
/// offers all three, and the one picked is unlocked as the first girl.
/// </summary>
public class BGirlSelectOverlay : BBaseOverlay
{
    /// <summary>
    /// Blossom, Bubbles, Buttercup.
    /// </summary>
    [SerializeField]
    private Button[] girlButtons;

    public static void Open()
    {
        if (FindObjectOfType<BGirlSelectOverlay>() == null)
        {
            Instantiate(Resources.Load<GameObject>("Prefabs/UI/GirlSelectOverlay"));
        }
    }

    protected override void Awake()
    {
        base.Awake();
        for (int i = 0; i < girlButtons.Length; i++)
        {
            PPG girl = Utilities.GetEnum<PPG>(i + 1);
            girlButtons[i].onClick.AddListener(() => pick(girl));
            girlButtons[i].gameObject.SetActive(PlayerManager.GetActiveGirl() == PPG.None || PlayerManager.IsGirlUnlocked(girl));
        }
    }

    private void pick(PPG _girl)
    {
        if (PlayerManager.GetActiveGirl() == PPG.None)
        {
            PlayerManager.UnlockGirl(_girl);
        }
        PlayerManager.SetActiveGirl(_girl);
        SaveLoadManager.Save();
        Destroy(gameObject);
    }
}
