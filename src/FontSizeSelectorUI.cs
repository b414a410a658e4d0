/*
 * Holds a font size typed into a text field and previews it on a label; SetInfo must run first to
 * set the starting size, the label and the change callback.
 */
using System;
using TMPro;
using UnityEngine;

public class FontSizeSelectorUI : MonoBehaviour
{
    public TextMeshProUGUI FontLabel;
    public TMP_InputField SizeInput;

    public Action OnChange;

    public int SelectedSize;

    public void SetInfo(int size = 18, Action onChange = null)
    {
        SelectedSize = size;

        SizeInput.text = SelectedSize.ToString();

        FontLabel.fontSize = SelectedSize;

        OnChange = onChange;
    }

    public void OnInputChanged()
    {
        int newSize = SelectedSize;

        // Text that is not a whole number, such as "12a", resets the field to the last good size,
        // so SelectedSize and OnChange only change or fire on a successful parse.
        if (int.TryParse(SizeInput.text,out newSize))
        {
            SelectedSize = newSize;

            FontLabel.fontSize = SelectedSize;

            OnChange?.Invoke();
        }
        else
        {
            SizeInput.text = SelectedSize.ToString();
        }
    }
}
