/*
 * Displays a video instance's path, or "Empty" when there is none, and opens VideoConfigUI on
 * click. The confirmed result replaces the slot's instance and refreshes the label.
 */
using SFB;
using SimpleJSON;
using System.IO;
using TinyJson;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;

public class VideoSlotUI : MonoBehaviour, IPointerClickHandler
{
    public VideoInstance CurrentInstance;

    public TextMeshProUGUI Label;
    private void Awake()
    {
        RefreshUI();
    }

    public void SetInfo(VideoInstance videoInstance)
    {
        CurrentInstance = videoInstance;
        RefreshUI();
    }

    public void Activate()
    {
        // The callback receives a newly built instance from VideoConfigUI, so the old instance is
        // replaced, not modified.
        VideoConfigUI.Instance.Show(CurrentInstance, (VideoInstance instance) =>
        {
            SetInfo(instance);
        });
    }

    private void RefreshUI()
    {
        Label.text = CurrentInstance == null || string.IsNullOrEmpty(CurrentInstance.Path) ? "Empty" : CurrentInstance.Path;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        Activate();
    }
}
