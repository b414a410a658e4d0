/*
 * Shows one game stat's name, icon and current session value. It keeps the value current by
 * subscribing RefreshValue to that stat's change event, named "StatChanged_" plus the stat name,
 * for example "StatChanged_Gold".
 */
using SFB;
using SimpleJSON;
using TinyJson;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public class StatSlotUI : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI NameLabel;
    [SerializeField]
    private TextMeshProUGUI CountLabel;
    [SerializeField]
    private Image IconSlot;

    GameStat CurrentStat;
    public void SetInfo(GameStat stat)
    {
        // The earlier stat's changes no longer reach this slot.
        if (CurrentStat != null)
        {
            CORE.Instance.UnsubscribeFromEvent("StatChanged_" + CurrentStat.Name, RefreshValue);
        }
        CurrentStat = stat;

        // A null stat leaves the slot unsubscribed, with its previous labels still shown.
        if (CurrentStat == null)
        {
            return;
        }

        NameLabel.text = CurrentStat.Name;

        IconSlot.sprite = CurrentStat.Icon;

        // FontIndex indexes CORE's AvailableFonts and must be within its range.
        NameLabel.font = CORE.Instance.AvailableFonts[CurrentStat.FontIndex];
        NameLabel.color = CurrentStat.FontColor;

        CountLabel.font = NameLabel.font;
        CountLabel.color = NameLabel.color;

        CORE.Instance.UnsubscribeFromEvent("StatChanged_" + CurrentStat.Name, RefreshValue);
        CORE.Instance.SubscribeToEvent("StatChanged_" + CurrentStat.Name, RefreshValue);

        RefreshValue();
    }

    /// <summary>
    /// Needs a stat to be set, since it reads CurrentStat.Name.
    /// </summary>
    public void RefreshValue()
    {
        CountLabel.text = ContentPlayer.Instance.GetSessionStat(CurrentStat.Name).ToString();
    }
}
