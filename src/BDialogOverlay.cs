using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the lines of a DialogueBuilder; a tap moves to the next line. Active only while a
/// dialogue is on screen.
/// </summary>
public class BDialogOverlay : BBaseOverlay
{
    public static BDialogOverlay Instance { get; private set; }

    [SerializeField]
    private TextMeshProUGUI speakerText;

    [SerializeField]
    private TextMeshProUGUI lineText;

    [SerializeField]
    private Button nextButton;

    private List<(DialogueSpeaker speaker, string line)> lines;
    private int index;
    private Action onComplete;

    /// <summary>
    /// The overlay starts active in the scene so Instance is set, then hides until a dialogue.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        Instance = this;
        nextButton.onClick.AddListener(next);
        gameObject.SetActive(false);
    }

    private void OnDestroy()
    {
        Instance = null;
    }

    public void Show(List<(DialogueSpeaker speaker, string line)> _lines, Action _onComplete)
    {
        lines = _lines;
        onComplete = _onComplete;
        index = -1;
        gameObject.SetActive(true);
        next();
    }

    private void next()
    {
        index++;
        if (index < lines.Count)
        {
            speakerText.text = lines[index].speaker.ToString();
            lineText.text = lines[index].line;
            return;
        }

        gameObject.SetActive(false);
        onComplete?.Invoke();
    }
}
