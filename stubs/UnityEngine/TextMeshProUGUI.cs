// Stand-in for TextMesh Pro's UI text component.
using UnityEngine.UI;

namespace TMPro;

public class TextMeshProUGUI : Graphic
{
    public string text = string.Empty;
    public float fontSize = 36f;
}
