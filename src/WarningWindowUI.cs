/*
 * A single confirmation dialog. Show sets the message, button texts and up to two callbacks. The
 * accept button or the additional button hides the dialog and runs its own callback, while Escape
 * or Hide runs neither. Return or keypad Enter accepts.
 */
using UnityEngine;
using TMPro;
using SimpleJSON;

public class WarningWindowUI : MonoBehaviour
{
    public static WarningWindowUI Instance;
    private System.Action AcceptAction;
    private System.Action AdditionalAction;

    [SerializeField]
    private TextMeshProUGUI Description;
    [SerializeField]
    private GameObject AdditionalButton;

    [SerializeField]
    private TextMeshProUGUI ConfirmButtonText;
    [SerializeField]
    private TextMeshProUGUI SkipButtonText;

    public GameObject CloseButton;

    void Awake()
    {
        Instance = this;
        Hide();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    private void Update()
    {
        // Escape hides the dialog without running either callback, whatever canCancel was.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Hide();
        }
        if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
        {
            Accept();
        }
    }

    /// <summary>
    /// The additional button appears only when its callback is given, so otherwise its text is set
    /// but unseen. canCancel shows or hides the close button.
    /// </summary>
    public void Show(string message, System.Action acceptCallback = null, string buttonText = "Confirm", System.Action additionalButtonCallback = null, string additionalButText = "Skip", bool canCancel = true)
    {
        gameObject.SetActive(true);
        Description.text = message;
        AcceptAction = acceptCallback;
        AdditionalAction = additionalButtonCallback;

        AdditionalButton.SetActive(additionalButtonCallback != null);
        ConfirmButtonText.text = buttonText;
        SkipButtonText.text = additionalButText;
        CloseButton.SetActive(canCancel);
    }

    /// <summary>
    /// The dialog hides before the callback runs, so the callback may show it again.
    /// </summary>
    public void Accept()
    {
        Hide();
        AcceptAction?.Invoke();
    }

    public void AdditionalButtonInteraction()
    {
        // As in Accept, the dialog hides before the callback runs.
        Hide();
        AdditionalAction?.Invoke();
    }
}
