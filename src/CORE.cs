using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

/// <summary>
/// Holds the built-in game actions and conditions, the available fonts, logging and the named
/// events. The actions and conditions are prototypes: loading code finds one by Name and clones it.
/// </summary>
public class CORE : MonoBehaviour
{
    public static CORE Instance;

    public List<GameAction> GameActions = new List<GameAction>();
    public List<GameCondition> GameConditions = new List<GameCondition>();

    public List<TMP_FontAsset> AvailableFonts = new List<TMP_FontAsset>();
    public Sprite EmptyIcon;

    private Dictionary<string, Action> Events = new Dictionary<string, Action>();

    /// <summary>
    /// The prototypes are filled here, so content that looks actions up by name must load after
    /// this Awake has run.
    /// </summary>
    void Awake()
    {
        Instance = this;

        GameActions = new List<GameAction>()
        {
            new GAAddSessionRule(),
            new GAAddStat(),
            new GAClearFromStash(),
            new GAClearHand(),
            new GAClearStash(),
            new GAClearStashByTag(),
            new GADrawAllCardsWithTag(),
            new GADrawAllFromStash(),
            new GADrawAllTagFromStashs(),
            new GADrawCard(),
            new GADrawCardWithTag(),
            new GADrawRandomCardFromStash(),
            new GADrawRandomCardFromStashTag(),
            new GAExecuteEvent(),
            new GALose(),
            new GANextScene(),
            new GARemoveCard(),
            new GARemoveSessionRule(),
            new GASetRandomScenario(),
            new GASetRandomScene(),
            new GASetScenario(),
            new GASetScene(),
            new GASetStat(),
            new GAStashAllCardsByTag(),
            new GAStashCard(),
            new GAStashHand(),
            new GAWin()
        };

        GameConditions = new List<GameCondition>()
        {
            new GCHasStatAbove(),
            new GCHasStatEquals(),
            new GCHasStatBelow(),
            new GCHasSessionRule(),
            new GCIsStashEmpty(),
            new GCIsCardInStash(),
            new GCIsCardInHand()
        };
    }

    public static void LogMessage(string message)
    {
        Debug.Log(message);
    }

    public static void LogMessageError(string message)
    {
        Debug.LogError(message);
    }

    #region Named Events
    public void SubscribeToEvent(string eventName, Action action)
    {
        if (Events.ContainsKey(eventName))
        {
            Events[eventName] += action;
        }
        else
        {
            Events.Add(eventName, action);
        }
    }

    /// <summary>
    /// Removing a handler that was never added does nothing.
    /// </summary>
    public void UnsubscribeFromEvent(string eventName, Action action)
    {
        if (!Events.ContainsKey(eventName))
        {
            return;
        }

        Events[eventName] -= action;
        if (Events[eventName] == null)
        {
            Events.Remove(eventName);
        }
    }

    /// <summary>
    /// An event nobody listens to does nothing.
    /// </summary>
    public void InvokeEvent(string eventName)
    {
        if (Events.TryGetValue(eventName, out Action action))
        {
            action?.Invoke();
        }
    }
    #endregion

    /// <summary>
    /// Each child is deactivated and unparented, so ResourcesLoader.GetRecycledObject can hand it
    /// out again. SetParent(null) lowers childCount on each pass, which is what ends this loop.
    /// </summary>
    public static void ClearContainer(Transform container)
    {
        if (container == null)
        {
            return;
        }

        while (container.childCount > 0)
        {
            container.GetChild(0).gameObject.SetActive(false);
            container.GetChild(0).SetParent(null);
        }
    }
}
