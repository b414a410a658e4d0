/*
 * Shows one assignable audio clip as a clickable label. A click opens the shared custom sound
 * picker with a prompt, and the clip picked there is stored in this slot and the label is redrawn.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

public class AudioSlotUI : MonoBehaviour, IPointerClickHandler
{
    public AudioClip CurrentClip;

    public TextMeshProUGUI Label;

    void Awake()
    {
        // Draws the label at startup so that a slot with no clip reads Empty before anything is
        // picked.
        RefreshUI();
    }

    public void SetInfo(AudioClip clip)
    {
        CurrentClip = clip;
        RefreshUI();
    }

    public void Activate()
    {
        PickCustomSoundUI.Instance.Show((clip) =>
        {
            SetInfo(clip);
        },"Pick a custom sound:");
    }

    void RefreshUI()
    {
        Label.text = CurrentClip == null ? "Empty" : CurrentClip.name;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Activate();
    }
}
