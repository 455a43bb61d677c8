// The engine's stand-in: a text component that holds what SetText gives it.
namespace TMPro;

public class TMP_Text : UnityEngine.Component
{
    public string text = "";

    public void SetText(string value)
    {
        text = value;
    }
}

public class TextMeshProUGUI : TMP_Text
{
}
