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
        DialogueBuilder builder = new DialogueBuilder().AddAsCurrentGirl("There you are! I've been looking everywhere for you!")
            .Add((DialogueSpeaker)_foundGirl, "Am I glad to see you! These monsters just keep coming.")
            .AddAsCurrentGirl("Then let's stick together and find the way home.").OnComplete(_onComplete);
        builder.dialogueStartVO = _vo;
        builder.Go();
    }

    /// <summary>
    /// All three girls meet Bliss.
    /// </summary>
    public static void DoDialogWithBliss(AudioClip _vo, Action _onComplete)
    {
        DialogueBuilder builder = new DialogueBuilder().AddAsCurrentGirl("Wait... who's that?")
            .Add(DialogueSpeaker.Bliss, "Hi! I'm Bliss. I heard you three have been fighting your way through here.")
            .AddAsCurrentGirl("We sure have. Want to come along?").Add(DialogueSpeaker.Bliss, "Count me in!").OnComplete(_onComplete);
        builder.dialogueStartVO = _vo;
        builder.Go();
    }
}
