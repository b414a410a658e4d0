/*
 * Shows a chosen color on a label and an icon and lets the user change it through the shared color
 * picker. Every change made with the picker is reported through OnChange.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ColorSelectorUI : MonoBehaviour
{
    public TextMeshProUGUI FontLabel; public Image IconImage;

    public System.Action OnChange;
    public Color SelectedColor;

    public void SetInfo(Color color=default(Color), System.Action onChange = null)
    {
        // default(Color) is transparent black, and it is treated as "no color given". Passing it
        // therefore yields white.
        if (color == default(Color))
        {
            color = Color.white;
        }

        SelectedColor = color;
        OnChange = onChange;


        FontLabel.color = SelectedColor; IconImage.color = SelectedColor;
    }

    public void Toggle()
    {
        // The picker's callback updates both visuals before OnChange runs, so any listener that
        // reads SelectedColor sees the new value.
        FlexibleColorPicker.Instance.Show((selectedClr)=> {
            SelectedColor = selectedClr;

            FontLabel.color = SelectedColor;IconImage.color = SelectedColor;
            OnChange?.Invoke();
        });
    }
}
