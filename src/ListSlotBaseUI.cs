/*
 * An editable list of rows under Container, with single selection and an OnChange callback that
 * fires after each create or delete. SetInfo rebuilds the rows from strings, and each row calls
 * Select when it is chosen. Select deselects the previous row before marking the new one. Output
 * reads the rows' label texts back in child order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using UnityEngine.EventSystems;
public class ListSlotBaseUI : MonoBehaviour
{
    [SerializeField] protected Transform Container;
    public ListObjectBaseUI CurrentObjectSelected;
    protected Action OnChange;
    public virtual List<string> Output
    {
        get
        {
            List<string> results = new List<string>();
            for (int i = 0; i < Container.childCount; i++)
            {
                results.Add(Container.GetChild(i).GetComponent<ListObjectBaseUI>().Label.text);
            }
            return results;
        }
    }

    public virtual void SetInfo(List<string> elements, Action onChange = null)
    {
        OnChange = onChange;
        CORE.ClearContainer(Container);
        for (int i = 0; i < elements.Count; i++)
        {
            GenerateElement(elements[i]);
        }
    }

    public virtual void GenerateElement(string element)
    {
        var newObjectUI = ResourcesLoader.Instance.GetRecycledObject("ListObjectBaseUI").GetComponent<ListObjectBaseUI>();
        newObjectUI.SetInfo(element, Select);
        newObjectUI.transform.SetParent(Container,false);
        newObjectUI.transform.localScale = Vector3.one;
        newObjectUI.transform.position = Vector3.zero;
    }

    public virtual void Select(ListObjectBaseUI objectSelected)
    {
        if (CurrentObjectSelected != null)
        {
            CurrentObjectSelected.SetDeselected();
        }
        CurrentObjectSelected = objectSelected;
        CurrentObjectSelected.SetSelected();
    }

    public virtual void CreateNew()
    {
        // The text entered in the window becomes a new row at the end of the container, and
        // OnChange runs after that.
        TextInputWindowUI.Instance.Show((result) => { GenerateElement(result); OnChange?.Invoke(); }, "New Item", "Name...");
    }

    public virtual void DeleteSelected()
    {
        if (CurrentObjectSelected == null) { return; }
        int siblingIndex = CurrentObjectSelected.transform.GetSiblingIndex();
        // The deleted row is moved out of Container to sit under this object and is deactivated,
        // not destroyed, so childCount and the sibling indices drop by one at once.
        CurrentObjectSelected.transform.SetParent(this.transform);
        CurrentObjectSelected.gameObject.SetActive(false);
        CurrentObjectSelected = null;
        // The next selection keeps the deleted row's position, clamped to the list. Deleting index
        // 2 of 3 leaves 2 rows and selects index 1; deleting the only row clamps the index to 0
        // but selects nothing.
        if (siblingIndex >= Container.childCount)
        {
            siblingIndex = Container.childCount - 1;
        }
        if (siblingIndex < 0)
        {
            siblingIndex = 0;
        }
        if (Container.childCount > 0)
        {
            Select(Container.GetChild(siblingIndex).GetComponent<ListObjectBaseUI>());
        }
        OnChange?.Invoke();
    }

    public virtual void ModifySelected()
    {
        if (CurrentObjectSelected == null) { return; }

    }
}
