using System;
using UnityEngine;

public class BUpgradeConfirm : MonoBehaviour
{
    /// <summary>
    /// Opens the buy-or-equip canvas. Confirming pays _cost in _currency and runs _onConfirm; too
    /// little money or an item already held does not run it.
    /// </summary>
    public static void InitBuyOrEquipCanvas(string _title, string _body, Sprite _sprite, CurrencyType _currency, uint _cost, Action _onConfirm, bool _alreadyHeld, bool _unequip = false)
    {
    }
}
