using System;
using TMPro;
using UnityEngine;

/// <summary>
/// Shared text prompt. Each Show replaces the callback, so only the latest request is answered.
/// </summary>
public class TextInputWindowUI : MonoBehaviour
{
    public static TextInputWindowUI Instance;
    private Action<string> OnComplete;

    [SerializeField]
    private TextMeshProUGUI Title;
    [SerializeField]
    private TMP_InputField InputField;

    /// <summary>
    /// The window starts hidden, so its key handling runs only while it is shown.
    /// </summary>
    void Awake()
    {
        Instance = this;
        Hide();
    }

    /// <summary>
    /// Escape closes without running the callback. Enter confirms.
    /// </summary>
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Hide();
            return;
        }
        if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
        {
            Confirm();
        }
    }

    public void Show(Action<string> onComplete, string title, string text)
    {
        gameObject.SetActive(true);
        OnComplete = onComplete;
        Title.text = title;
        InputField.text = text;
        InputField.Select();
    }

    /// <summary>
    /// The window hides before the callback runs, so a callback that shows it again stays shown.
    /// </summary>
    public void Confirm()
    {
        string result = InputField.text;
        Action<string> onComplete = OnComplete;
        OnComplete = null;
        Hide();
        onComplete?.Invoke(result);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
