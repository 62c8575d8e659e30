using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A gift box: the first tap opens it and gives its item, the next closes it.
/// </summary>
public class BGiftOverlay : BBaseOverlay
{
    [SerializeField]
    private Button giftButton;

    [SerializeField]
    private TextMeshProUGUI prizeText;

    public Action OnGiftOpenedExternalCallback;
    public Action OnClose;

    private bool opened;

    /// <summary>
    /// Opens the gift overlay holding _item; the caller sets the callbacks on what it returns.
    /// HeartShard is the only item there is.
    /// </summary>
    public static BGiftOverlay SpawnGift(GiftSpawner.GiftItem _item)
    {
        return Instantiate(Resources.Load<GameObject>("Prefabs/UI/GiftOverlay")).GetComponent<BGiftOverlay>();
    }

    protected override void Awake()
    {
        base.Awake();
        giftButton.onClick.AddListener(onTap);
    }

    private void onTap()
    {
        if (opened)
        {
            Destroy(gameObject);
            OnClose?.Invoke();
            return;
        }

        opened = true;
        PlayerManager.Instance.Shards++;
        prizeText.text = "You got a Heart Shard!";
        SaveLoadManager.Save();
        OnGiftOpenedExternalCallback?.Invoke();
    }
}
