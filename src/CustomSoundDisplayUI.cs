using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Displays an audio clip in a list tile and previews it while the tile is highlighted.
/// Highlighting plays the clip by its name and removing the highlight stops it. A click reports the
/// tile to the sound picker.
/// </summary>
public class CustomSoundDisplayUI : CustomDisplayUI
{
    public AudioClip CurrentSound;
    public TextMeshProUGUI Label;

    public override string GetName()
    {
        return CurrentSound.name;
    }

    public void SetSound(AudioClip sound)
    {
        CurrentSound = sound;

        Label.text = CurrentSound == null ? "Empty" : sound.name;
    }

    public override void SetSelected()
    {
        base.SetSelected();
        // The highlight tint is applied even for an empty tile, but no sound is played.
        if (CurrentSound == null)
        {
            return;
        }

        // The sound is played and stopped by its name, so the two calls stay paired for the same
        // clip.
        AudioControl.Instance.Play(CurrentSound.name);
    }

    public override void SetDeselected()
    {
        base.SetDeselected();
        if (CurrentSound == null)
        {
            return;
        }

        AudioControl.Instance.StopSound(CurrentSound.name);
    }

    public override void Select()
    {
        PickCustomSoundUI.Instance.Select(this);
    }
}
