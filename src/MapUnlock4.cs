/*
 * Unlocks and opens walls just like MapUnlock, but once the cells are open and the target is
 * completed it also starts the camera tour.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Game/Event/MapUnlock4")]
public class MapUnlock4 : MapUnlock
{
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
        _context.cameraMove.PlaySequence();

    }
}
