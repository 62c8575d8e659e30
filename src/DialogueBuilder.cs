using System;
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

    /// <summary>
    /// A line said by the active girl.
    /// </summary>
    public DialogueBuilder AddAsCurrentGirl(string _line)
    {
        return this;
    }

    /// <summary>
    /// A line said by the speaker of the line before.
    /// </summary>
    public DialogueBuilder Add(string _line)
    {
        return this;
    }

    public DialogueBuilder Add(DialogueSpeaker _speaker, string _line)
    {
        return this;
    }

    /// <summary>
    /// Waits _delay seconds before the dialogue opens.
    /// </summary>
    public DialogueBuilder SetDelay(float _delay)
    {
        return this;
    }

    /// <summary>
    /// Runs _onComplete once the last line is closed.
    /// </summary>
    public DialogueBuilder OnComplete(Action _onComplete)
    {
        return this;
    }

    public void Go()
    {
    }
}
