// Stand-in for the FlexibleColorPicker asset: a colour window whose own controls are a hex text
// field and a Confirm button.
using System;
using TMPro;
using UnityEngine;

public class FlexibleColorPicker : MonoBehaviour
{
    public static FlexibleColorPicker Instance;
    public TMP_InputField HexField;
    private Action<Color> onPick;

    void Awake()
    {
        Instance = this;
        gameObject.SetActive(false);
    }

    public void Show(Action<Color> onPick)
    {
        this.onPick = onPick;
        gameObject.SetActive(true);
    }

    /// <summary>Hands on the colour the hex field holds and hides; a field that is no colour keeps the window open.</summary>
    public void Confirm()
    {
        if (!ColorUtility.TryParseHtmlString(HexField.text, out Color color))
        {
            return;
        }
        gameObject.SetActive(false);
        onPick?.Invoke(color);
    }
}
