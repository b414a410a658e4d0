/*
 * Lists every loaded custom game scene in a picker and returns the chosen scene, or null from the
 * empty slot, to a callback set when shown. Scenes are created or edited through the shared scene
 * editor or duplicated by cloning, then saved as JSON named after the scene under ContentPath in
 * the content folder. Each save is followed by clearing and reloading the loader's scene table and
 * rebuilding the list with the same callback and title.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.IO;
public class PickCustomSceneUI : PickerBaseUI
{
    public static PickCustomSceneUI Instance;
    public Action<GameScene> OnPick;
    void Awake()
    {
        Instance=this;
        this.gameObject.SetActive(false);
    }
    /// <summary>
    /// No callback means browse only: no empty slot and a disabled Confirm.
    /// </summary>
    public void Show()
    {
        Show(null);
    }
    public void Show(Action<GameScene> onPick,string title="Pick a custom scene:") 
    {
        this.OnPick=onPick;
        base.Show(title);
        GenerateEmptySlot();
        foreach (string gameSceneName in ResourcesLoader.Instance.CustomGameScenes.Keys)
        {
            CustomGameSceneDisplayUI display=ResourcesLoader.Instance.GetRecycledObject("CustomGameSceneDisplayUI").GetComponent<CustomGameSceneDisplayUI>();
            display.SetInfo(ResourcesLoader.Instance.CustomGameScenes[gameSceneName]);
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
        CustomGameSceneDisplayUI display=ResourcesLoader.Instance.GetRecycledObject("CustomGameSceneDisplayUI").GetComponent<CustomGameSceneDisplayUI>();
        display.SetInfo(null);
        display.transform.localScale=Vector3.one;
        display.transform.position=Vector3.zero;
        display.transform.SetParent(Container,false);
    }
    public override void Confirm()
    {
        // Without a selection Confirm returns and nothing is invoked; choosing the empty slot
        // invokes the callback with null.
        if (CurrentSelected==null)
        {
            return;
        }
        // Unlike the card and stat pickers, the callback runs before base.Confirm.
        OnPick?.Invoke(((CustomGameSceneDisplayUI)CurrentSelected).CurrentScene);
        base.Confirm();
    }
    public override void CreateNew()
    {
        base.CreateNew();
        GameSceneEditor.Instance.Show(null,
        (GameScene gameScene)=>
        {
            string json=gameScene.ToJSON().ToString();
            // Saving a new scene under an existing name overwrites that file.
            File.WriteAllText(Application.dataPath+"//"+ResourcesLoader.Instance.ContentFolderPath+"//"+ContentPath+"//"+gameScene.Name+".json",json);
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
        // Captured before the editor opens so the old file can be removed if the scene is saved
        // under another name.
        string previousName=((CustomGameSceneDisplayUI)CurrentSelected).CurrentScene.Name;
        GameSceneEditor.Instance.Show(((CustomGameSceneDisplayUI)CurrentSelected).CurrentScene,
        (GameScene gameScene)=>
        {
            string json=gameScene.ToJSON().ToString();
            // The new file is written first and the old one is deleted only when the name changed,
            // so a failed write loses nothing and a rename leaves no stale file.
            File.WriteAllText(Application.dataPath+"//"+ResourcesLoader.Instance.ContentFolderPath+"//"+ContentPath+"//"+gameScene.Name+".json",json);
            if (previousName!=gameScene.Name)
            {
                File.Delete(Application.dataPath+"//"+ResourcesLoader.Instance.ContentFolderPath+"//"+ContentPath+"//"+previousName+".json");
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
        GameScene clonedScene=((CustomGameSceneDisplayUI)CurrentSelected).CurrentScene.Clone();
        // Repeating a duplicate of the same scene reuses the "Copy of" name and overwrites the
        // earlier copy.
        clonedScene.Name="Copy of "+clonedScene.Name;
        string json=clonedScene.ToJSON().ToString();
        File.WriteAllText(Application.dataPath+"//"+ResourcesLoader.Instance.ContentFolderPath+"//"+ContentPath+"//"+clonedScene.Name+".json",json);
        Show(OnPick,Label.text);
        Reload();
    }
    public override void Reload()
    {
        base.Reload();
        // Clearing first makes scenes whose files are gone drop out of the rebuilt list.
        ResourcesLoader.Instance.CustomGameScenes.Clear();
        ResourcesLoader.Instance.LoadGameScenes();
        Show(OnPick,Label.text);
    }
}
