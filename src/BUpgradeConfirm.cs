/*
 * Shows one offer at a time on a confirmation canvas and acts on the player's answer. The static
 * InitBuyOrEquipCanvas fills the texts, decides what confirming will do and opens the canvas
 * through the instance that Awake stores, so Awake must run before the first offer. Confirm or
 * Cancel closes the canvas; only Confirm runs the stored action, then saves.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Stays active so the static call finds it; only its canvas opens and closes.
/// </summary>
public class BUpgradeConfirm : MonoBehaviour
{
    private static BUpgradeConfirm instance;

    [SerializeField] private GameObject canvas;
    [SerializeField] private TextMeshProUGUI title;
    [SerializeField] private TextMeshProUGUI body;
    [SerializeField] private Image icon;
    [SerializeField] private TextMeshProUGUI cost;

    private Action onConfirm;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Confirming pays _cost in _currency and runs _onConfirm; too little money or an item already
    /// held runs nothing. Unequipping is free.
    /// </summary>
    public static void InitBuyOrEquipCanvas(string _title, string _body, Sprite _sprite, CurrencyType _currency, uint _cost, Action _onConfirm, bool _alreadyHeld, bool _unequip = false)
    {
        PlayerManager player = PlayerManager.Instance;
        bool coins = _currency == CurrencyType.Coin;
        string price = string.Format("{0} {1}", _cost, coins ? "coins" : "shards");
        // Cleared on every open, so an action from an earlier offer never carries over; the owned
        // and not-enough cases leave it null, making Confirm only close.
        instance.onConfirm = null;
        if (_unequip)
        {
            price = "Unequip";
            instance.onConfirm = _onConfirm;
        }
        else if (_alreadyHeld)
        {
            price = "Owned";
        }
        else if ((coins ? player.Coins : player.Shards) < _cost)
        {
            // With 50 coins and a cost of 80, the text reads "80 coins: not enough".
            price += ": not enough";
        }
        else
        {
            instance.onConfirm = () =>
            {
                // One of the two amounts is 0, so only the chosen currency goes down.
                player.Coins -= coins ? _cost : 0;
                player.Shards -= coins ? 0 : _cost;
                _onConfirm();
            };
        }
        instance.title.text = _title;
        instance.body.text = _body;
        instance.icon.sprite = _sprite;
        instance.cost.text = price;
        instance.canvas.SetActive(true);
    }

    public void Confirm()
    {
        canvas.SetActive(false);
        if (onConfirm != null)
        {
            onConfirm();
            // Runs only after an action, so closing an offer that had no action saves nothing.
            SaveLoadManager.Save();
        }
    }

    public void Cancel()
    {
        canvas.SetActive(false);
    }
}
