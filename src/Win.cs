/*
 * The winning action: compilation marks 'Win' completed at once, and execution shows the end
 * screen through the controller.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Game/Event/Win")]
public class Win : GameAction
{
    public override void Compilation(GameContext _context)
    {
        _context.SetTargetCompleted("Win");
    }
    public override void Execute(GameContext _context)
    {
        _context.controller.OnEndGame();
    }
}
