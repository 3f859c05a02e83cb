/*
 * A teleport action. Compilation unlocks 'Tp' plus id. Execution plays the teleport sound, moves
 * the player to target and marks that target completed.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Game/Event/Tp")]
public class Tp : GameAction
{
    public string id;
    public Vector3 target;
    public override void Compilation(GameContext _context)
    {
        _context.SetTargetUnlocked("Tp" + id);
    }
    public override void Execute(GameContext _context)
    {
        _context.player.playTpSfx();
        _context.player.transform.position = target;
        _context.SetTargetCompleted("Tp" + id);

    }
}
