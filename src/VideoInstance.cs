/*
 * Holds a video path with loop and sound flags, and converts them to and from a JSON object whose
 * three fields are all strings.
 */
using SimpleJSON;
using System.IO;
using UnityEngine;

public class VideoInstance : ISaveFileCompatible
{
    public string Path;
    public bool IsLoop;
    public bool IsSoundOn;

    public VideoInstance(string path, bool isLoop = true, bool isSoundOn = true)
    {
        Path = path;
        IsLoop = isLoop;
        IsSoundOn = isSoundOn;
    }

    public void FromJSON(JSONNode node)
    {
        Path = node["Path"].Value;
        IsLoop = bool.Parse(node["IsLoop"].Value);
        IsSoundOn = bool.Parse(node["IsSoundOn"].Value);
    }

    public void ImplementIDs()
    {

    }

    public JSONNode ToJSON()
    {
        JSONClass node = new JSONClass();
        node["Path"] = Path;
        // Booleans are stored as "True" or "False" by bool.ToString, which bool.Parse in FromJSON
        // reads back; a missing or different value makes Parse throw.
        node["IsLoop"] = IsLoop.ToString();
        node["IsSoundOn"] = IsSoundOn.ToString();

        return node;
    }
   
}
