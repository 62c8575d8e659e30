using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Collects dialogue lines, then shows them in BDialogOverlay with Go.
/// </summary>
public class DialogueBuilder
{
    /// <summary>
    /// Plays as the dialogue starts.
    /// </summary>
    public AudioClip dialogueStartVO;

    private readonly List<(DialogueSpeaker speaker, string line)> lines = new List<(DialogueSpeaker speaker, string line)>();
    private float delay;
    private Action onComplete;

    /// <summary>
    /// A line said by the active girl.
    /// </summary>
    public DialogueBuilder AddAsCurrentGirl(string _line)
    {
        return Add((DialogueSpeaker)PlayerManager.GetActiveGirl(), _line);
    }

    /// <summary>
    /// A line said by the speaker of the line before.
    /// </summary>
    public DialogueBuilder Add(string _line)
    {
        return Add(lines[lines.Count - 1].speaker, _line);
    }

    public DialogueBuilder Add(DialogueSpeaker _speaker, string _line)
    {
        lines.Add((_speaker, _line));
        return this;
    }

    /// <summary>
    /// Waits _delay seconds before the dialogue opens.
    /// </summary>
    public DialogueBuilder SetDelay(float _delay)
    {
        delay = _delay;
        return this;
    }

    /// <summary>
    /// Runs _onComplete once the last line is closed.
    /// </summary>
    public DialogueBuilder OnComplete(Action _onComplete)
    {
        onComplete = _onComplete;
        return this;
    }

    public void Go()
    {
        BCoroutine.WaitAndPerform(() =>
        {
            if (dialogueStartVO != null)
            {
                BAudioManager.Instance.CreateAndPlayAudio(dialogueStartVO);
            }
            BDialogOverlay.Instance.Show(lines, onComplete);
        }, delay);
    }
}
