/*
 * Lists every loaded custom game stat in a picker and returns the chosen stat, or null from the
 * empty slot, to a callback stored by Show. New and edited stats come back from the shared stat
 * editor, and duplicates are cloned with a "Copy of" prefix; each is written as JSON named after
 * the stat under ContentPath in the content folder. After every write the loader's stat table is
 * cleared and reloaded, and the list is rebuilt with the same callback and title.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
public class PickCustomStatWindowUI : PickerBaseUI
{
    public static PickCustomStatWindowUI Instance;
    public Action<GameStat> OnPick;
    void Awake()
    {
        Instance=this;
        this.gameObject.SetActive(false);
    }
    /// <summary>
    /// Opens without a callback, so no empty slot is added and Confirm is disabled.
    /// </summary>
    public void Show()
    {
        Show(null);
    }
    public void Show(Action<GameStat> onPick,string title="Pick a custom Stat:") 
    {
        // Assigned before GenerateEmptySlot, which only adds the null entry when a callback
        // exists.
        this.OnPick=onPick;
        base.Show(title);
        GenerateEmptySlot();
        foreach (string statName in ResourcesLoader.Instance.CustomGameStats.Keys)
        {
            CustomGameStatDisplayUI display=ResourcesLoader.Instance.GetRecycledObject("CustomGameStatDisplayUI").GetComponent<CustomGameStatDisplayUI>();
            display.SetInfo(ResourcesLoader.Instance.CustomGameStats[statName]);
            display.transform.localScale=Vector3.one;
            display.transform.position=Vector3.zero;
            display.transform.SetParent(Container,false);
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
        CustomGameStatDisplayUI display=ResourcesLoader.Instance.GetRecycledObject("CustomGameStatDisplayUI").GetComponent<CustomGameStatDisplayUI>();
        display.SetInfo(null);
        display.transform.localScale=Vector3.one;
        display.transform.position=Vector3.zero;
        display.transform.SetParent(Container,false);
    }
    public override void Confirm()
    {
        // Nothing selected leaves the picker open; otherwise base.Confirm runs before the
        // callback.
        if (CurrentSelected==null)
        {
            return;
        }
        base.Confirm();
        OnPick?.Invoke(((CustomGameStatDisplayUI)CurrentSelected).CurrentStat);
    }
    public override void CreateNew()
    {
        base.CreateNew();
        GameStatEditor.Instance.Show(null,
        (GameStat gameStat)=>
        {
            string json=gameStat.ToJSON().ToString();
            // A new stat named like an existing file replaces it.
            File.WriteAllText(Application.dataPath+"//"+ResourcesLoader.Instance.ContentFolderPath+"//"+ContentPath+"//"+gameStat.Name+".json",json);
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
        // Read before the editor opens so the old file can still be deleted after a rename.
        string previousName=((CustomGameStatDisplayUI)CurrentSelected).CurrentStat.Name;
        GameStatEditor.Instance.Show(((CustomGameStatDisplayUI)CurrentSelected).CurrentStat,
        (GameStat gameStat)=>
        {
            string json=gameStat.ToJSON().ToString();
            // The new file is written first and the old one is deleted only when the name changed,
            // so a failed write loses nothing and a rename leaves no stale file.
            File.WriteAllText(Application.dataPath+"//"+ResourcesLoader.Instance.ContentFolderPath+"//"+ContentPath+"//"+gameStat.Name+".json",json);
            if (previousName!=gameStat.Name)
            {
                File.Delete(Application.dataPath+"//"+ResourcesLoader.Instance.ContentFolderPath+"//"+ContentPath+"//"+previousName+".json");
            }
            Show(OnPick,Label.text);
            Reload();
        }
        );
    }
    public override void Reload()
    {
        base.Reload();
        // Clearing before the reload removes stats whose files were deleted or renamed.
        ResourcesLoader.Instance.CustomGameStats.Clear();
        ResourcesLoader.Instance.LoadGameStats();
        Show(OnPick,Label.text);
    }
    public override void DuplicateSelected()
    {
        base.DuplicateSelected();
        if (CurrentSelected==null)
        {
            return;
        }
        GameStat clonedStat=((CustomGameStatDisplayUI)CurrentSelected).CurrentStat.Clone();
        // Duplicating the same stat again produces the same name and overwrites the earlier copy.
        clonedStat.Name="Copy of "+clonedStat.Name;
        string json=clonedStat.ToJSON().ToString();
        File.WriteAllText(Application.dataPath+"//"+ResourcesLoader.Instance.ContentFolderPath+"//"+ContentPath+"//"+clonedStat.Name+".json",json);
        Show(OnPick,Label.text);
        Reload();
    }
}
