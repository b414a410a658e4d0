using System;
using System.Collections.Generic;
using System.IO;
using SimpleJSON;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Loads the custom content from the content folder under Application.dataPath and hands out
/// recycled instances of the UI prefabs.
/// </summary>
public class ResourcesLoader : MonoBehaviour
{
    public static ResourcesLoader Instance;

    public string ContentFolderPath = "Content";

    public List<GameObject> Prefabs = new List<GameObject>();

    public Dictionary<string, Card> CustomCards = new Dictionary<string, Card>();
    public Dictionary<string, GameScene> CustomGameScenes = new Dictionary<string, GameScene>();
    public Dictionary<string, Scenario> CustomScenarios = new Dictionary<string, Scenario>();
    public Dictionary<string, GameStat> CustomGameStats = new Dictionary<string, GameStat>();
    public Dictionary<string, GameEvent> CustomGameEvents = new Dictionary<string, GameEvent>();
    public Dictionary<string, AudioClip> CustomSounds = new Dictionary<string, AudioClip>();
    public Dictionary<string, Sprite> CustomImages = new Dictionary<string, Sprite>();

    private Dictionary<string, List<GameObject>> RecycledObjects = new Dictionary<string, List<GameObject>>();

    /// <summary>
    /// The order follows the lookups: stats, cards and scenes use images and sounds, a scenario
    /// looks up its scenes, and cards, scenes and events look up CORE's actions, so CORE must wake
    /// first.
    /// </summary>
    void Awake()
    {
        Instance = this;

        LoadCustomImages();
        LoadCustomSounds();
        LoadGameStats();
        LoadCustomCards();
        LoadGameScenes();
        LoadGameEvents();
        LoadGameScenarios();
    }

    string ContentFolder
    {
        get
        {
            return Application.dataPath + "//" + ContentFolderPath;
        }
    }

    #region LOADING CONTENT
    public void LoadCustomCards()
    {
        LoadJSONFolder("Cards", CustomCards, (Card card) => card.Name);
    }

    public void LoadGameScenes()
    {
        LoadJSONFolder("Scenes", CustomGameScenes, (GameScene scene) => scene.Name);
    }

    public void LoadGameScenarios()
    {
        LoadJSONFolder("Scenarios", CustomScenarios, (Scenario scenario) => scenario.Name);
    }

    public void LoadGameStats()
    {
        LoadJSONFolder("Stats", CustomGameStats, (GameStat stat) => stat.Name);
    }

    public void LoadGameEvents()
    {
        LoadJSONFolder("Events", CustomGameEvents, (GameEvent gameEvent) => gameEvent.Name);
    }

    /// <summary>
    /// Reads every *.json in the sub folder and keys it by its Name. A later file with the same
    /// name replaces the earlier one.
    /// </summary>
    void LoadJSONFolder<T>(string subFolder, Dictionary<string, T> target, Func<T, string> getName) where T : ISaveFileCompatible, new()
    {
        string folder = ContentFolder + "//" + subFolder;
        if (!Directory.Exists(folder))
        {
            return;
        }

        string[] files = Directory.GetFiles(folder, "*.json");
        Array.Sort(files, StringComparer.Ordinal);
        foreach (string file in files)
        {
            T item = new T();
            item.FromJSON(JSON.Parse(File.ReadAllText(file)));
            target[getName(item)] = item;
        }
    }

    /// <summary>
    /// Loads Images/*.png and Images/*.jpg as sprites named after the file without extension.
    /// </summary>
    public void LoadCustomImages()
    {
        string folder = ContentFolder + "//Images";
        if (!Directory.Exists(folder))
        {
            return;
        }

        List<string> files = new List<string>();
        files.AddRange(Directory.GetFiles(folder, "*.png"));
        files.AddRange(Directory.GetFiles(folder, "*.jpg"));
        files.Sort(StringComparer.Ordinal);
        foreach (string file in files)
        {
            Texture2D texture = new Texture2D(2, 2);
            if (!texture.LoadImage(File.ReadAllBytes(file)))
            {
                CORE.LogMessageError("COULD NOT LOAD IMAGE: " + file);
                continue;
            }

            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            sprite.name = Path.GetFileNameWithoutExtension(file);
            CustomImages[sprite.name] = sprite;
        }
    }

    /// <summary>
    /// Loads Sounds/*.wav, *.ogg and *.mp3 as clips named after the file without extension.
    /// </summary>
    public void LoadCustomSounds()
    {
        string folder = ContentFolder + "//Sounds";
        if (!Directory.Exists(folder))
        {
            return;
        }

        List<string> files = new List<string>();
        files.AddRange(Directory.GetFiles(folder, "*.wav"));
        files.AddRange(Directory.GetFiles(folder, "*.ogg"));
        files.AddRange(Directory.GetFiles(folder, "*.mp3"));
        files.Sort(StringComparer.Ordinal);
        foreach (string file in files)
        {
            AudioType audioType;
            switch (Path.GetExtension(file).ToLowerInvariant())
            {
                case ".ogg":
                    audioType = AudioType.OGGVORBIS;
                    break;
                case ".mp3":
                    audioType = AudioType.MPEG;
                    break;
                default:
                    audioType = AudioType.WAV;
                    break;
            }

            using (UnityWebRequest request = UnityWebRequestMultimedia.GetAudioClip("file://" + file, audioType))
            {
                request.SendWebRequest();
                // Local files finish quickly; the clip is needed before the content that uses it loads.
                while (!request.isDone)
                {
                }

                if (request.result != UnityWebRequest.Result.Success)
                {
                    CORE.LogMessageError("COULD NOT LOAD SOUND: " + file + " " + request.error);
                    continue;
                }

                AudioClip clip = DownloadHandlerAudioClip.GetContent(request);
                if (clip == null)
                {
                    CORE.LogMessageError("COULD NOT LOAD SOUND: " + file);
                    continue;
                }

                clip.name = Path.GetFileNameWithoutExtension(file);
                CustomSounds[clip.name] = clip;
            }
        }
    }
    #endregion

    #region LOOKUPS
    public Sprite GetSprite(string spriteName)
    {
        return GetEntry(CustomImages, spriteName);
    }

    public AudioClip GetClip(string clipName)
    {
        return GetEntry(CustomSounds, clipName);
    }

    public Card GetCard(string cardName)
    {
        return GetEntry(CustomCards, cardName);
    }

    public GameScene GetGameScene(string sceneName)
    {
        return GetEntry(CustomGameScenes, sceneName);
    }

    public Scenario GetScenario(string scenarioName)
    {
        return GetEntry(CustomScenarios, scenarioName);
    }

    public GameEvent GetEvent(string eventName)
    {
        return GetEntry(CustomGameEvents, eventName);
    }

    public GameStat GetStat(string statName)
    {
        return GetEntry(CustomGameStats, statName);
    }

    /// <summary>
    /// Null for a null, empty or unknown name.
    /// </summary>
    T GetEntry<T>(Dictionary<string, T> source, string entryName) where T : class
    {
        if (string.IsNullOrEmpty(entryName))
        {
            return null;
        }

        T entry;
        if (source.TryGetValue(entryName, out entry))
        {
            return entry;
        }
        return null;
    }
    #endregion

    #region RECYCLING
    /// <summary>
    /// Reuses an inactive instance made earlier from the named prefab, or makes a new one. The
    /// result is always active. An unknown prefab name is logged and gives null.
    /// </summary>
    public GameObject GetRecycledObject(string prefabName)
    {
        GameObject prefab = Prefabs.Find(x => x != null && x.name == prefabName);
        if (prefab == null)
        {
            CORE.LogMessageError("NO PREFAB: " + prefabName);
            return null;
        }

        List<GameObject> instances;
        if (!RecycledObjects.TryGetValue(prefabName, out instances))
        {
            instances = new List<GameObject>();
            RecycledObjects.Add(prefabName, instances);
        }

        GameObject recycled = instances.Find(x => !x.activeSelf);
        if (recycled == null)
        {
            recycled = Instantiate(prefab);
            recycled.name = prefab.name;
            instances.Add(recycled);
        }

        recycled.SetActive(true);
        return recycled;
    }
    #endregion
}
