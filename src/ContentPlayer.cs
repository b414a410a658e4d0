/*
 * Holds game-wide content settings and per-session state. Awake registers the singleton, loads
 * MiscData from the content folder's Misc/MiscData.json and then resets the session, so
 * ResourcesLoader.Instance must already exist when it runs. Session stats are integers keyed by
 * name, and each stat ResourcesLoader defines starts at 0. Session rules are a duplicate-free list
 * of strings that other code adds, removes and queries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using SimpleJSON;
using UnityEngine;
using UnityEngine.UI;

public class ContentPlayer : MonoBehaviour
{
    public static ContentPlayer Instance;
    public static GameMiscData MiscData;
    void Awake()
    {
        Instance = this;
        Initialize();
    }

    void Initialize()
    {
        MiscData = LoadMiscFile();
        StartSession();
    }

    void StartSession()
    {
        SessionRules.Clear();
        SessionStats.Clear();
        foreach (var item in ResourcesLoader.Instance.CustomGameStats.Keys)
        {
            SessionStats.Add(item, 0);
        }
    }
    #region LOADING CONTENT

    public GameMiscData LoadMiscFile()
    {
        // With a content folder of Content, the path is the data path followed by
        // //Content//Misc/MiscData.json.
        string miscFilePath = Application.dataPath + "//" + ResourcesLoader.Instance.ContentFolderPath + "//Misc/MiscData.json";
        if (File.Exists(miscFilePath))
        {
            string myJsonString = File.ReadAllText(miscFilePath);
            var misc = new GameMiscData();
            misc.FromJSON(JSON.Parse(myJsonString));
            return misc;
        }
        else
        {
            // After this warning, null is returned. Closing the window leaves MiscData null.
            WarningWindowUI.Instance.Show("Corrupt Data! (NO MISC FILE IN PATH: " +miscFilePath, ()=> { Application.Quit(); },"Quit Game",null,"Skip",true);
        }
        return null;
    }

    #endregion

    #region Save Data Management(SESION)
    public Dictionary<string, int> SessionStats = new Dictionary<string, int>();

    /// <summary>
    /// Reading a stat that has never been seen inserts it with the value 0, so a read can also grow
    /// SessionStats.
    /// </summary>
    public int GetSessionStat(string statName)
    {
        if (!SessionStats.ContainsKey(statName))
        {
            SessionStats.Add(statName, 0);
        }
        return SessionStats[statName];
    }
    public void SetSessionStat(string statName, int statValue)
    {
        if (!SessionStats.ContainsKey(statName))
        {
            SessionStats.Add(statName, statValue);
        }
        else
        {
            SessionStats[statName] = statValue;
        }
        // The event fires after every set, even when the value does not change; setting a stat
        // named Gold raises StatChanged_Gold.
        CORE.Instance.InvokeEvent("StatChanged_" + statName);
    }
    #endregion

    #region Card Stashes
    public Dictionary<string, List<Card>> CardStashes = new Dictionary<string, List<Card>>();

    #endregion

    #region Denifes Available Winning/Lost Paths
    List<string> SessionRules = new List<string>();

    /// <summary>
    /// Adding a rule that is already present does nothing, so each rule appears at most once.
    /// </summary>
    public void AddSessionRule(string rule)
    {
        if (SessionRules.Contains(rule))
        {
            return;
        }
        SessionRules.Add(rule);
    }
    public void RemoveSessionRule(string rule)
    {
        if (!SessionRules.Contains(rule))
        {
            return;
        }
        SessionRules.Remove(rule);
    }
    public bool HasSessionRule(string rule)
    {
        return SessionRules.Contains(rule);
    }
    public void ClearSessionRules()
    {
        SessionRules.Clear();
    }

    #endregion
}
