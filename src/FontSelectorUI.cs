/*
 * Shows one font from the shared AvailableFonts list on a label. Each Toggle steps to the next
 * font and reports the change through OnChange.
 */
using TMPro;
using UnityEngine;

public class FontSelectorUI : MonoBehaviour
{
    public TextMeshProUGUI FontLabel;

    public System.Action OnChange;
    public void SetInfo(TMP_FontAsset font=null, System.Action onChange=null)
    {
        if (font == null)
        {
            // A null font falls back to the first available font, so the list must hold at least
            // one.
            FontLabel.font = CORE.Instance.AvailableFonts[0];
                
        }
        else
        {
            FontLabel.font = font;
        }

        OnChange = onChange;
    }

    public void Toggle()
    {
        // A font that is not in the list gives IndexOf a result of -1, and this step turns that
        // into 0. With three fonts, index 2 becomes 3 and wraps back to 0.
        int fontIndex = CORE.Instance.AvailableFonts.IndexOf(FontLabel.font);
        fontIndex++;
        if (fontIndex >= CORE.Instance.AvailableFonts.Count)
        {
            fontIndex = 0;
        }

        FontLabel.font = CORE.Instance.AvailableFonts[fontIndex];
        OnChange?.Invoke();
    }
}
