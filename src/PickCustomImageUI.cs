using System;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Lists the loaded custom images. There are no create, edit or duplicate actions and no
/// parameterless Show, so callers pass a callback or null explicitly.
/// </summary>
public class PickCustomImageUI : PickerBaseUI
{
    public static PickCustomImageUI Instance;
    public Action<Sprite> OnPick;
    void Awake()
    {
        Instance=this;
        this.gameObject.SetActive(false);
    }
    public void Show(Action<Sprite> onPick,string title="Pick a custom image:")
    {
        base.Show(title);
        // Set after base.Show but before GenerateEmptySlot, which reads it.
        this.OnPick=onPick;
        GenerateEmptySlot();
        foreach (string imageName in ResourcesLoader.Instance.CustomImages.Keys)
        {
            CustomImageDisplayUI displayImageUI=ResourcesLoader.Instance.GetRecycledObject("CustomImageDisplayUI").GetComponent<CustomImageDisplayUI>();
            displayImageUI.SetImage(ResourcesLoader.Instance.CustomImages[imageName]);
            displayImageUI.transform.localScale=Vector3.one;
            displayImageUI.transform.position=Vector3.zero;
            displayImageUI.transform.SetParent(Container,false);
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
        CustomImageDisplayUI displayImageUI=ResourcesLoader.Instance.GetRecycledObject("CustomImageDisplayUI").GetComponent<CustomImageDisplayUI>();
        displayImageUI.SetImage(null);
        displayImageUI.transform.localScale=Vector3.one;
        displayImageUI.transform.position=Vector3.zero;
        displayImageUI.transform.SetParent(Container,false);
    }
    public override void Confirm()
    {
        if (CurrentSelected==null)
        {
            return;
        }
        // The callback runs before base.Confirm.
        OnPick?.Invoke(((CustomImageDisplayUI)CurrentSelected).CurrentSprite);
        base.Confirm();
    }
    public override void Reload()
    {
        base.Reload();
        // The list is cleared before loading so removed images drop out.
        ResourcesLoader.Instance.CustomImages.Clear();
        ResourcesLoader.Instance.LoadCustomImages();
        Show(OnPick,Label.text);
    }
    public override void Hide()
    {
        base.Hide();
        // Hiding also deselects the current entry, whether or not anything was picked.
        if (CurrentSelected!=null)
        {
            CurrentSelected.SetDeselected();
        }
    }
}
