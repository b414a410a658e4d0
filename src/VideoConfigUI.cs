/*
 * A dialog that edits a video's path, looping and sound flags. Show fills the fields from an
 * instance, LoadFile can fill the path from a file browser, and Confirm passes a newly built
 * VideoInstance to the callback and hides the dialog.
 */
using SimpleJSON;
using System;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using SFB;

public class VideoConfigUI : MonoBehaviour
{
    public static VideoConfigUI Instance;
    System.Action<VideoInstance> OnComplete;
    public TMP_InputField PathField;
    public Toggle LoopToggle;
    public Toggle SoundToggle;

    private void Awake()
    {
        Instance = this;
        gameObject.SetActive(false);
    }

    public void Show(VideoInstance vidInstance, System.Action<VideoInstance> onComplete)
    {
        OnComplete = onComplete;
        gameObject.SetActive(true);
        if (vidInstance == null)
        {
            // A missing instance shows an empty path, with loop and sound on from the constructor
            // defaults.
            vidInstance = new VideoInstance("");
        }
        PathField.text = vidInstance.Path;
        LoopToggle.isOn = vidInstance.IsLoop;
        SoundToggle.isOn = vidInstance.IsSoundOn;
    }

    public void Confirm()
    {
        OnComplete?.Invoke(new VideoInstance(PathField.text, LoopToggle.isOn, SoundToggle.isOn));
        gameObject.SetActive(false);
    }

    public void LoadFile()
    {
        // Opens a single-file panel that starts in the content folder; cancelling leaves the field
        // unchanged.
        var paths = StandaloneFileBrowser.OpenFilePanel("Select Video File:", Application.dataPath + "//" + ResourcesLoader.Instance.ContentFolderPath, "", false);
        if (paths != null && paths.Length > 0)
        {
            PathField.text = paths[0];
        }
    }
}
