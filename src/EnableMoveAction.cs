/*
 * An action whose compilation marks the 'Move' target completed and whose execution lets the
 * player move in every direction.
 */
using UnityEngine;
[CreateAssetMenu(menuName = "Game/Event/Enable Move")]
public class EnableMoveAction : GameAction
{
    public override void Compilation(GameContext _context)
    {
        _context.SetTargetCompleted("Move");
    }
    public override void Execute(GameContext _context)
    {
        _context.player.isMove = true;
    }
}
