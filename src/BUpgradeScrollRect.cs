using System;
using UnityEngine;

public class BUpgradeScrollRect : MonoBehaviour
{
    public bool InMotion { get; private set; }

    /// <summary>
    /// Scrolls to the top, then runs _onDone.
    /// </summary>
    public void SetToTop(Action _onDone)
    {
    }

    public void SetToBottom()
    {
    }
}
