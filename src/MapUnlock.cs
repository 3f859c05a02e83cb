/*
 * A wall-opening action. Compilation unlocks 'MapUnlock' plus id. Execution turns off collision on
 * each listed cell and then marks that target completed.
 */
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(menuName = "Game/Event/MapUnlock")]
public class MapUnlock : GameAction
{
    public string id;
    public List<Vector3Int> lists;
    public override void Compilation(GameContext _context)
    {
        _context.SetTargetUnlocked("MapUnlock" + id);
    }

    public override void Execute(GameContext _context)
    {
        foreach (Vector3Int cell in lists)
        {
            _context.DisableWallCollision(cell);
        }
        _context.SetTargetCompleted("MapUnlock" + id);

    }
}
