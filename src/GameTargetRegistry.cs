/*
 * Builds one GameTarget per definition on Awake and looks targets up by eventID. A later
 * definition with the same ID replaces an earlier one.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameTargetRegistry : MonoBehaviour
{
    public List<GameTargetDefinition> targetDefinitions;
    private Dictionary<string, GameTarget> lookup;

    void Awake()
    {
        lookup = new Dictionary<string, GameTarget>();

        foreach (var def in targetDefinitions)
        {
            GameTarget target = new GameTarget();
            target.init(def);
            lookup[def.eventID] = target;
        }
    }

    public GameTarget Get(string eventID)
    {
        // Returns null for an ID that was never registered.
        lookup.TryGetValue(eventID, out var target);
        return target;
    }
}
