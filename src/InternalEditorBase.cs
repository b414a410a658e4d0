using UnityEngine;
using TMPro;
public class InternalEditorBase : MonoBehaviour
{
    public TextMeshProUGUI NameLabel;
    public ImageSlotUI IconSlot;
    public string DefaultName;
    public Sprite DefaultIcon;
    public virtual void Show()
    {
        gameObject.SetActive(true);
        // The last sibling draws on top of the other panels under the same parent.
        transform.SetAsLastSibling();
    }
    public virtual void Hide()
    {
        gameObject.SetActive(false);
    }
    public virtual void Confirm()
    {
        Hide();
    }
    /// <summary>
    /// This only runs while the panel is shown, since Hide deactivates the object. Escape closes
    /// the panel and Return confirms it, unless an action or condition is picked or edited over it.
    /// </summary>
    void Update()
    {
        if (PickGameActionWindowUI.Instance.gameObject.activeSelf || GameActionEditorUI.Instance.gameObject.activeSelf
            || PickGameConditionWindowUI.Instance.gameObject.activeSelf || GameConditionEditorUI.Instance.gameObject.activeSelf) { return; }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Hide();
        }
        if (Input.GetKeyDown(KeyCode.Return))
        {
            Confirm();
        }
    }
}
