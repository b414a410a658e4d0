/*
 * Supplies the shared behaviour of the picker windows: keyboard and mouse handling in Update, one
 * selection among the children of Container, zoom by scaling those children, and file operations
 * on JSON files. Those files are named after the selected item and sit under the data path,
 * content folder and ContentPath. Subclasses fill Container after calling Show(title) and override
 * Reload to rebuild their data and list; the base Reload does nothing. Delete and rename ask for
 * confirmation through WarningWindowUI before touching files, and then call Reload.
 */
using SFB;
using SimpleJSON;
using System.IO;
using TinyJson;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

public class PickerBaseUI : MonoBehaviour
{
    /// <summary>
    /// Upper bound for ZoomLevel; ZoomOut holds the lower bound at zero.
    /// </summary>
    public int ZoomCap = 5;
    public string ContentPath = "Scenarios";
    public Transform Container;
    public TextMeshProUGUI Label;
    /// <summary>
    /// The single selected slot. Show clears it, and Select deselects the old one before marking
    /// the new one.
    /// </summary>
    public CustomDisplayUI CurrentSelected;
    public Button ConfirmButton;
    public GridLayoutGroup PickerLayout;
    public int ZoomLevel = 0;

    /// <summary>
    /// Runs every frame while the window is active, so these keys and the scroll wheel act only on
    /// an open picker.
    /// </summary>
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Hide();
        }
        // The scroll axis is read every frame, so each frame with wheel movement steps the zoom by
        // one level.
        if (Input.GetKeyDown(KeyCode.KeypadPlus) || Input.GetAxis("Mouse ScrollWheel") > 0.0f)
        {
            ZoomIn();
        }
        if (Input.GetKeyDown(KeyCode.KeypadMinus) || Input.GetAxis("Mouse ScrollWheel") < 0.0f)
        {
            ZoomOut();
        }
        if (Input.GetKeyDown(KeyCode.F5))
        {
            Reload();
        }

        if (Input.GetKeyDown(KeyCode.Delete))
        {
            RemoveSelected();
        }

        if (Input.GetKeyDown(KeyCode.N))
        {
            CreateNew();
        }

        // Confirm, edit and the stepping keys need a selection. With none, any stepping key
        // selects the first child instead, if there is one.
        if (CurrentSelected != null)
        {
            if (Input.GetKeyDown(KeyCode.Return))
            {
                Confirm();
            }

            if (Input.GetKeyDown(KeyCode.E))
            {
                EditSelected();
            }


            if (Input.GetKeyDown(KeyCode.Tab))
            {
                // Steps forward through Container's children in sibling order and wraps. For
                // example, with 4 children index 3 becomes 4, which is not below the count, so
                // child 0 is selected.
                int assignedIndex = CurrentSelected.transform.GetSiblingIndex();
                assignedIndex++;
                if (assignedIndex >= Container.childCount)
                {
                    assignedIndex = 0;
                }

                Select(Container.GetChild(assignedIndex).GetComponent<CustomDisplayUI>());
            }

            if (Input.GetKeyDown(KeyCode.RightArrow))
            {
                int assignedIndex = CurrentSelected.transform.GetSiblingIndex();
                assignedIndex++;
                if (assignedIndex >= Container.childCount)
                {
                    assignedIndex = 0;
                }

                Select(Container.GetChild(assignedIndex).GetComponent<CustomDisplayUI>());
            }
            else if (Input.GetKeyDown(KeyCode.LeftArrow))
            {
                // Steps back and wraps. For example, from index 0 it goes to -1 and then to the
                // last child, index 3 of 4.
                int assignedIndex = CurrentSelected.transform.GetSiblingIndex();
                assignedIndex--;
                if (assignedIndex < 0)
                {
                    assignedIndex = Container.childCount - 1;
                }

                Select(Container.GetChild(assignedIndex).GetComponent<CustomDisplayUI>());
            }
        } else
        {
            if (Input.GetKeyDown(KeyCode.Tab) || Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.LeftArrow))
            {
                if (Container.childCount > 0)
                {
                    Select(Container.GetChild(0).GetComponent<CustomDisplayUI>());
                }
            }
        }
    }

    /// <summary>
    /// Clears any earlier slots and the selection before the subclass adds new ones, so every Show
    /// rebuilds the list from scratch.
    /// </summary>
    public virtual void Show(string title = "Pick a custom item:")
    {
        gameObject.SetActive(true);
        if (CurrentSelected != null)
        {
            CurrentSelected.SetDeselected();
        }
        CurrentSelected = null;
        ClearContainer();
        Label.text = title;
    }

    /// <summary>
    /// selected must not be null, since SetSelected is called on it directly.
    /// </summary>
    public virtual void Select(CustomDisplayUI selected)
    {
        if (CurrentSelected != null)
        {
            CurrentSelected.SetDeselected();
        }

        CurrentSelected = selected;
        CurrentSelected.SetSelected();
    }

    public virtual void GenerateEmptySlot()
    {

    }

    public virtual void Confirm()
    {
        if (CurrentSelected == null)
        {
            return;
        }
        Hide();
    }

    public virtual void CreateNew()
    {
        Hide();
    }

    public void ZoomIn()
    {
        ZoomLevel++;
        if (ZoomLevel > ZoomCap)
        {
            ZoomLevel = ZoomCap;
        }

        RefreshZoomLevel();
    }

    public void ZoomOut()
    {
        ZoomLevel--;
        if (ZoomLevel < 0)
        {
            ZoomLevel = 0;
        }

        RefreshZoomLevel();
    }

    public virtual void RefreshZoomLevel()
    {
        // Spacing and scale both grow with the level. At level 2 the spacing is 20 on each axis
        // and every child is scaled to 1.4; at the default cap of 5 they reach 50 and 2.0.
        PickerLayout.spacing = new Vector2(10 * ZoomLevel, 10 * ZoomLevel);
        for (int i = 0; i < Container.childCount; i++)
        {
            Container.GetChild(i).localScale = Vector3.one + Vector3.one * ZoomLevel / 5.0f;
        }
    }

    public virtual void Hide()
    {
        gameObject.SetActive(false);
    }

    public virtual void RemoveSelected()
    {
        if (CurrentSelected == null)
        {
            return;
        }

        // The path is built inside the callback, so it uses the item selected when DELETE is
        // clicked. Reload runs only if a file was found and deleted. No additional button shows
        // here because its callback is null.
        WarningWindowUI.Instance.Show("Delete " + CurrentSelected.Name + "?", () =>
        {
            string path = Application.dataPath + "//" + ResourcesLoader.Instance.ContentFolderPath + "//" + ContentPath +  "//" + CurrentSelected.Name + ".json";
            if (File.Exists(path))
            {
                File.Delete(path);
                Reload();
            }

        }, "DELETE", null, "Back");
       
    }

    public virtual void EditSelected()
    {
        if (CurrentSelected == null)
        {
            return;
        }
        Hide();
       
    }

    public virtual void RenameSelected()
    {
        if (CurrentSelected == null)
        {
            return;
        }

        // The old path is fixed before the name prompt, from the item selected at that moment.
        string oldPath = Application.dataPath + "//" + ResourcesLoader.Instance.ContentFolderPath + "//" + ContentPath + "//" + CurrentSelected.Name + ".json";

        TextInputWindowUI.Instance.Show((string newName) => {

            string newPath = Application.dataPath + "//" + ResourcesLoader.Instance.ContentFolderPath + "//" + ContentPath + "//" + newName + ".json";
            // The content is read from the old file if it still exists and otherwise from the new
            // path. Its Name field is set to the new name before the user confirms the rename.
            JSONNode newContent = JSON.Parse(File.Exists(oldPath) ? File.ReadAllText(oldPath) : File.ReadAllText(newPath));
            newContent["Name"] = newName;

            WarningWindowUI.Instance.Show("Rename " + CurrentSelected.Name + " to " + newName + "? (This may break references around the game)", () =>
            {
                // Written first, and the old file deleted only under another name, so a failed write
                // or a new name equal to the old one keeps the file.
                File.WriteAllText(newPath, newContent.ToString());
                if (newPath != oldPath)
                {
                    File.Delete(oldPath);
                }


                Reload();

            }, "Rename", () =>
            {
                // "Keep Backup" writes the renamed content but leaves the old file in place, so
                // both names exist on disk.
                File.WriteAllText(newPath, newContent.ToString());
                Reload();

            }, "Keep Backup");
        }, "Rename", CurrentSelected.Name);
    }

    public virtual void DuplicateSelected()
    {
        if (CurrentSelected == null)
        {
            return;
        }
    }

    public virtual void Reload() { }

    public virtual void ClearContainer()
    {
        // Each pass detaches the first child, which lowers childCount; without SetParent(null) the
        // loop would never end.
        while (Container.childCount > 0)
        {
            Container.GetChild(0).gameObject.SetActive(false);
            Container.GetChild(0).SetParent(null);
        }
    }
}
