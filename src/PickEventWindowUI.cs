/*
 * Lists the custom game events loaded by ResourcesLoader as recycled display slots, lets the user
 * pick one for a caller's callback, and writes new, edited and duplicated events as JSON files in
 * the picker's content folder. Every change to the files is followed by Reload, which clears and
 * reloads ResourcesLoader's event table and calls Show again, so the list is rebuilt from what is
 * on disk. The shared PickerBaseUI handles keys, selection, zoom and hiding.
 */
using SFB;
using SimpleJSON;
using System;
using System.IO;
using TinyJson;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public class PickEventWindowUI : PickerBaseUI
{
    public static PickEventWindowUI Instance;
    /// <summary>
    /// Set by Show. When it is null the window only browses: no empty slot is added and the confirm
    /// button is disabled.
    /// </summary>
    public System.Action<GameEvent> OnPick;
    private void Awake()
    {
        Instance = this;
        gameObject.SetActive(false);
    }

    public void Show()
    {
        Show(null);
    }

    public void Show(System.Action<GameEvent> onPick, string title = "Pick a Game Event:")
    {
        // OnPick is stored before the slots are built because GenerateEmptySlot reads it to decide
        // whether to add the empty slot.
        OnPick = onPick;
        Show(title);
        // The empty slot is added before the loop, so it sits first in the container.
        GenerateEmptySlot();
        foreach (string key in ResourcesLoader.Instance.CustomGameEvents.Keys)
        {
            CustomGameEventDisplayUI slot = ResourcesLoader.Instance.GetRecycledObject("CustomGameEventDisplayUI").GetComponent<CustomGameEventDisplayUI>();
            slot.SetInfo(ResourcesLoader.Instance.CustomGameEvents[key]);
            slot.transform.localScale = Vector3.one;
            slot.transform.position = Vector3.zero;
            // Passing false keeps the local scale and position set above instead of converting
            // them from world space.
            slot.transform.SetParent(Container, false); 
        }

        ConfirmButton.interactable = OnPick != null;
        RefreshZoomLevel();

    }

    public override void GenerateEmptySlot()
    {
        if (OnPick == null)
        {
            return;
        }

        CustomGameEventDisplayUI slot = ResourcesLoader.Instance.GetRecycledObject("CustomGameEventDisplayUI").GetComponent<CustomGameEventDisplayUI>();
        slot.SetInfo(null);
        slot.transform.localScale = Vector3.one;
        slot.transform.position = Vector3.zero;
        slot.transform.SetParent(Container, false);
    }

    public override void Confirm()
    {
        if (CurrentSelected == null)
        {
            return;
        }

        // The callback runs before base.Confirm hides the window.
        OnPick?.Invoke((CurrentSelected as CustomGameEventDisplayUI).CurrentEvent);
        base.Confirm();
    }

    public override void CreateNew()
    {
        base.CreateNew();
        GameEventEditor.Instance.Show(null, (GameEvent gameEvent) =>
        {
            string json = gameEvent.ToJSON().ToString();
            // The file is named after the event and joined to the data path, content folder and
            // ContentPath with "//". For example, an event named "Storm" becomes Storm.json, and
            // an existing file with that name is overwritten.
            File.WriteAllText(Application.dataPath + "//" + ResourcesLoader.Instance.ContentFolderPath + "//" + ContentPath + "//" + gameEvent.Name + ".json", json);
            Show(OnPick, Label.text);
            Reload();
        });
    }

    /// <summary>
    /// The edited event is written first, and the file under the previous name is deleted only when
    /// the name changed.
    /// </summary>
    public override void EditSelected()
    {
        base.EditSelected();

        if (CurrentSelected == null)
        {
            return;
        }

        // Captured before the editor opens, so the callback can tell whether the name changed.
        string previousName = ((CustomGameEventDisplayUI)CurrentSelected).CurrentEvent.Name;
        GameEventEditor.Instance.Show(((CustomGameEventDisplayUI)CurrentSelected).CurrentEvent, (GameEvent gameEvent) => {
            string json = gameEvent.ToJSON().ToString();
            // Written first, so a failed write keeps the old file.
            File.WriteAllText(Application.dataPath + "//" + ResourcesLoader.Instance.ContentFolderPath + "//" + ContentPath + "//" + gameEvent.Name + ".json", json);
            if (previousName != gameEvent.Name)
            {
                File.Delete(Application.dataPath + "//" + ResourcesLoader.Instance.ContentFolderPath + "//" + ContentPath + "//" + previousName + ".json");
            }
            Show(OnPick, Label.text);
            Reload();

        });

    }

    public override void DuplicateSelected()
    {
        base.DuplicateSelected();

        if (CurrentSelected == null)
        {
            return;
        }

        GameEvent gameEvent = ((CustomGameEventDisplayUI)CurrentSelected).CurrentEvent.Clone();
        // The copy gets a new name so it is written to its own file: "Storm" becomes "Copy of
        // Storm.json". Duplicating the same event twice writes that same file again.
        gameEvent.Name = "Copy of " + gameEvent.Name;
        string json = gameEvent.ToJSON().ToString();
        File.WriteAllText(Application.dataPath + "//" + ResourcesLoader.Instance.ContentFolderPath + "//" + ContentPath + "//" + gameEvent.Name + ".json", json);
        Show(OnPick, Label.text);
        Reload();
    }

    public override void Reload()
    {
        base.Reload();
        // Clearing first means the table holds only what LoadGameEvents reads now.
        ResourcesLoader.Instance.CustomGameEvents.Clear();
        ResourcesLoader.Instance.LoadGameEvents();
        Show(OnPick, Label.text);
    }
}
