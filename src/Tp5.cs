/*
 * A teleport variant that completes its target directly on compilation. After that it can teleport
 * repeatedly without changing state.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Game/Event/Tp5")]
public class Tp5 : Tp
{
    public override void Compilation(GameContext _context)
    {
        _context.SetTargetCompleted("Tp" + id);
    }
    public override void Execute(GameContext _context)
    {
        _context.player.playTpSfx();
        _context.player.transform.position = target;
    }
}
