/*
 * Lists every loaded custom card in a picker and, when given a callback, adds an empty slot and
 * enables Confirm so the chosen card, or null, is handed back. Create, edit and duplicate write
 * the card as JSON to a Cards folder under the content folder, named after the card. After each
 * write the loader's card table is cleared and reloaded from disk and the list rebuilt, which
 * keeps the view in step with the files.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
public class PickCustomCardUI : PickerBaseUI
{
    public static PickCustomCardUI Instance;
    Action<Card> OnPick;
    void Awake()
    {
        Instance=this;
        this.gameObject.SetActive(false);
    }
    /// <summary>
    /// Without a callback the picker only browses: no empty slot appears and Confirm stays
    /// disabled.
    /// </summary>
    public void Show()
    {
        Show(null);
    }
    public void Show(Action<Card> onPick,string title="Pick a custom card:") 
    {
        base.Show(title);
        // Must be stored before GenerateEmptySlot, which checks it.
        this.OnPick=onPick;
        GenerateEmptySlot();
        foreach (string cardName in ResourcesLoader.Instance.CustomCards.Keys)
        {
            CustomCardDisplayUI displayCustomCard=ResourcesLoader.Instance.GetRecycledObject("CustomCardDisplayUI").GetComponent<CustomCardDisplayUI>();
            displayCustomCard.SetInfo(ResourcesLoader.Instance.CustomCards[cardName]);
            displayCustomCard.transform.localScale=Vector3.one;
            displayCustomCard.transform.position=Vector3.zero;
            displayCustomCard.transform.SetParent(Container,false);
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
        CustomCardDisplayUI displayCustomCard=ResourcesLoader.Instance.GetRecycledObject("CustomCardDisplayUI").GetComponent<CustomCardDisplayUI>();
        displayCustomCard.SetInfo(null);
        displayCustomCard.transform.localScale=Vector3.one;
        displayCustomCard.transform.position=Vector3.zero;
        displayCustomCard.transform.SetParent(Container,false);
    }
    public override void Confirm()
    {
        // With nothing selected, Confirm does nothing and the picker stays open; the empty slot
        // hands back a null card.
        if (CurrentSelected==null)
        {
            return;
        }
        base.Confirm();
        OnPick?.Invoke(((CustomCardDisplayUI)CurrentSelected).CurrentCard);
    }
    public override void CreateNew()
    {
        base.CreateNew();
        CardEditor.Instance.Show(null,
        (Card card)=>
        {
            string json=card.ToJSON().ToString();
            // A new card whose name matches an existing file overwrites it.
            File.WriteAllText(Application.dataPath+"//"+ResourcesLoader.Instance.ContentFolderPath+"//Cards//"+card.Name+".json",json);
            Show(OnPick,Label.text);
            Reload();
        }
        );
    }
    public override void EditSelected()
    {
        base.EditSelected();
        if (CurrentSelected==null)
        {
            return;
        }
        string previousName=((CustomCardDisplayUI)CurrentSelected).CurrentCard.Name;
        CardEditor.Instance.Show(((CustomCardDisplayUI)CurrentSelected).CurrentCard,
        (Card card)=>
        {
            string json=card.ToJSON().ToString();
            // The new file is written first and the old one is deleted only when the name changed,
            // so a failed write loses nothing and a renamed card leaves no stale copy.
            File.WriteAllText(Application.dataPath+"//"+ResourcesLoader.Instance.ContentFolderPath+"//Cards//"+card.Name+".json",json);
            if (previousName!=card.Name)
            {
                File.Delete(Application.dataPath+"//"+ResourcesLoader.Instance.ContentFolderPath+"//Cards//"+previousName+".json");
            }
            Show(OnPick,Label.text);
            Reload();
        }
        );
    }
    public override void DuplicateSelected()
    {
        base.DuplicateSelected();
        if (CurrentSelected==null)
        {
            return;
        }
        Card clonedCard=((CustomCardDisplayUI)CurrentSelected).CurrentCard.Clone();
        // Duplicating the same card twice gives the same name, so the second copy overwrites the
        // first file.
        clonedCard.Name="Copy of "+clonedCard.Name;
        string json=clonedCard.ToJSON().ToString();
        File.WriteAllText(Application.dataPath+"//"+ResourcesLoader.Instance.ContentFolderPath+"//Cards//"+clonedCard.Name+".json",json);
        Show(OnPick,Label.text);
        Reload();
    }
    public override void Reload()
    {
        base.Reload();
        // Clearing first drops entries whose files were renamed or deleted, before the list is
        // rebuilt from the reloaded table.
        ResourcesLoader.Instance.CustomCards.Clear();
        ResourcesLoader.Instance.LoadCustomCards();
        Show(OnPick,Label.text);
    }
}
