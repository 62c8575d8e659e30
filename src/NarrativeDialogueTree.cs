using System;
using UnityEngine;

/// <summary>
/// The story dialogues of finding a girl.
/// </summary>
public static class NarrativeDialogueTree
{
    /// <summary>
    /// The active girl meets _foundGirl; _vo plays at the start and _onComplete runs at the end.
    /// </summary>
    public static void DoDialogBetweenCurrentAnd(PPG _foundGirl, AudioClip _vo, Action _onComplete)
    {
    }

    /// <summary>
    /// All three girls meet Bliss.
    /// </summary>
    public static void DoDialogWithBliss(AudioClip _vo, Action _onComplete)
    {
    }
}
