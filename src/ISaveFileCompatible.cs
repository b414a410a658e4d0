using SimpleJSON;

/// <summary>
/// Content that is saved to and loaded from the JSON files of the content folder.
/// </summary>
public interface ISaveFileCompatible
{
    /// <summary>
    /// Fills this object from a node written by ToJSON.
    /// </summary>
    void FromJSON(JSONNode node);

    /// <summary>
    /// Resolves references to other content after loading.
    /// </summary>
    void ImplementIDs();

    /// <summary>
    /// Writes this object to a node that FromJSON can read back.
    /// </summary>
    JSONNode ToJSON();
}
