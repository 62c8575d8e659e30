using UnityEngine;

public class BTitleOverlay : BBaseOverlay
{
    private const string termsOfUseUrl = "https://www.example.com/terms-of-use";
    private const string privacyPolicyUrl = "https://www.example.com/privacy-policy";

    private static bool hasSeenAgreement;

    /// <summary>
    /// Saved; false until the player has been shown the terms.
    /// </summary>
    public static bool HasSeenAgreement
    {
        get
        {
            SaveLoadManager.EnsureLoaded();
            return hasSeenAgreement;
        }
        set
        {
            SaveLoadManager.EnsureLoaded();
            hasSeenAgreement = value;
        }
    }

    /// <summary>
    /// Going on from the title, the player has seen the agreement shown with it.
    /// </summary>
    public void OnPlay()
    {
        HasSeenAgreement = true;
        SaveLoadManager.Save();
        GoToUpgrade();
    }

    public void OpenTermsOfUse()
    {
        Application.OpenURL(termsOfUseUrl);
    }

    public void OpenPrivacyPolicy()
    {
        Application.OpenURL(privacyPolicyUrl);
    }
}
