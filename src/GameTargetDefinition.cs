/*
 * An asset describing a target: its ID, the hint shown once it is unlocked, the mask that must be
 * entered and the action it owns.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Game/Target Definition")]
public class GameTargetDefinition : ScriptableObject
{
    public string eventID;

    [Header("UI Text")]
    public string unlockedText = "------";

    [Header("Reuslt")]
    public byte maskValue = 1;
    public GameAction action;
    public string toValueText()
    {
        // Example: a maskValue of 5 gives '0b00000101'.
        return "0b" + System.Convert.ToString(maskValue, 2).PadLeft(8, '0');

    }

}
