/*
 * Pairs a definition with its runtime state, which starts at the enum's default value.
 */
using UnityEngine;

public class GameTarget
{
    public GameTargetDefinition definition;
    public TargetState state;
    public void init(GameTargetDefinition _definition)
    {
        definition = _definition;
    }
}
