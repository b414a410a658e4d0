/*
 * Lists every loaded custom sound as a display entry and returns the chosen clip, or null from the
 * empty slot, to the callback given to Show. It has no create, edit or duplicate steps; Reload
 * only clears and reloads the loader's sound table from disk and rebuilds the list.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
public class PickCustomSoundUI : PickerBaseUI
{
    public static PickCustomSoundUI Instance;
    public Action<AudioClip> OnPick;
    AudioClip CurrentPlayingSound;
    void Awake()
    {
        Instance=this;
        this.gameObject.SetActive(false);
    }
    public void Show(Action<AudioClip> onPick,string title="Pick a custom sound:")
    {
        base.Show(title);
        // Stored before GenerateEmptySlot, which adds the null entry only when a callback exists;
        // a null callback also disables Confirm.
        this.OnPick=onPick;
        GenerateEmptySlot();
        foreach (string soundName in ResourcesLoader.Instance.CustomSounds.Keys)
        {
            CustomSoundDisplayUI displaySoundUI=ResourcesLoader.Instance.GetRecycledObject("CustomSoundDisplayUI").GetComponent<CustomSoundDisplayUI>();
            displaySoundUI.SetSound(ResourcesLoader.Instance.CustomSounds[soundName]);
            displaySoundUI.transform.localScale=Vector3.one;
            displaySoundUI.transform.position=Vector3.zero;
            displaySoundUI.transform.SetParent(Container,false);
        }
        ConfirmButton.interactable=OnPick!=null;
        RefreshZoomLevel();
    }
    public override void GenerateEmptySlot()
    {
        if (OnPick==null)
        {
            return;
        }
        CustomSoundDisplayUI displaySoundUI=ResourcesLoader.Instance.GetRecycledObject("CustomSoundDisplayUI").GetComponent<CustomSoundDisplayUI>();
        displaySoundUI.SetSound(null);
        displaySoundUI.transform.localScale=Vector3.one;
        displaySoundUI.transform.position=Vector3.zero;
        displaySoundUI.transform.SetParent(Container,false);
    }
    public override void Confirm()
    {
        if (CurrentSelected==null)
        {
            return;
        }
        // The callback runs before base.Confirm; with no selection nothing happens.
        OnPick?.Invoke(((CustomSoundDisplayUI)CurrentSelected).CurrentSound);
        base.Confirm();
    }
    public override void Reload()
    {
        base.Reload();
        ResourcesLoader.Instance.CustomSounds.Clear();
        ResourcesLoader.Instance.LoadCustomSounds();
        Show(OnPick,Label.text);
    }
    public override void Hide()
    {
        base.Hide();
        // Among these pickers only this one deselects its entry on Hide; the check skips the call
        // when nothing is selected.
        if (CurrentSelected!=null)
        {
            CurrentSelected.SetDeselected();
        }
    }
}
