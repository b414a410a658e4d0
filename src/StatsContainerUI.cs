/*
 * Each time the object is enabled, clears Container and adds one recycled stat slot for every key
 * in the player's session stats. Each slot is filled with the matching stat from ResourcesLoader.
 */
using SimpleJSON;
using UnityEngine;

public class StatsContainerUI : MonoBehaviour
{
    public Transform Container;
    public string StatSlotPrefab = "GameStatSlotAUI";

    void OnEnable()
    {
        CORE.ClearContainer(Container);
        foreach (string stat in ContentPlayer.Instance.SessionStats.Keys)
        {
            StatSlotUI slot = ResourcesLoader.Instance.GetRecycledObject(StatSlotPrefab).GetComponent<StatSlotUI>();
            slot.transform.SetParent(Container, false);
            slot.transform.localScale = Vector3.one;
            slot.transform.position = Vector3.zero;
            slot.SetInfo(ResourcesLoader.Instance.GetStat(stat));
        }
    }
}
