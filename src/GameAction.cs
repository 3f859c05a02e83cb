/*
 * A target action with two steps: Compilation, run by triggers, and Execute, run from the console.
 */
using UnityEngine;

public abstract class GameAction : ScriptableObject
{
    public abstract void Compilation(GameContext _context);
    public abstract void Execute(GameContext _context);
}
