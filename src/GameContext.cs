/*
 * A shared hub that scene objects use to reach the player, camera, tilemap, registry and feeds.
 * State changes go through SetTargetUnlocked and SetTargetCompleted. Each sets the target's state
 * and then pushes the target to every feed so the UI matches.
 */
using Cinemachine;
using UnityEngine;
using UnityEngine.Tilemaps;

public class GameContext : MonoBehaviour
{
    public FeedList feedList;
    public GameTargetRegistry targetRegistry;
    public Player player;
    public Tilemap wallTilemap;
    public StartGameController controller;
    public CinemachineVirtualCamera virtualCamera;
    public CameraMove cameraMove;

    void Awake()
    {
        // Relies on the registry having built its lookup in its own Awake first. Each target's
        // first row is created here.
        foreach (var targetDefinition in targetRegistry.targetDefinitions)
        {
            feedList.SetTarget(targetRegistry.Get(targetDefinition.eventID));
        }
    }

    public void SetTargetUnlocked(string _eventID)
    {
        var target = targetRegistry.Get(_eventID);
        target.state = TargetState.Unlocked;
        feedList.SetTarget(target);
    }

    public void SetTargetCompleted(string _eventID)
    {
        var target = targetRegistry.Get(_eventID);
        target.state = TargetState.Completed;
        feedList.SetTarget(target);
    }

    // ====== 通用接口 ======
    public void EnableWallCollision(Vector3Int cell)
    {
        wallTilemap.SetColliderType(cell, Tile.ColliderType.Grid);
        // Forces the TilemapCollider2D to apply the change right away.
        wallTilemap.GetComponent<TilemapCollider2D>().ProcessTilemapChanges();
    }

    public void DisableWallCollision(Vector3Int cell)
    {
        wallTilemap.SetColliderType(cell, Tile.ColliderType.None);
    }
}
