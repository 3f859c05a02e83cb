/*
 * An action that only changes state: compilation unlocks 'SightUp' and execution marks it
 * completed.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Game/Event/SightUp")]
public class SightUp : GameAction
{
    public override void Compilation(GameContext _context)
    {
        _context.SetTargetUnlocked("SightUp");
    }

    public override void Execute(GameContext _context)
    {
        _context.SetTargetCompleted("SightUp");

    }
}
