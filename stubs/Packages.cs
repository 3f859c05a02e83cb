// A stand-in for Unity's packages (UI, TextMeshPro, Cinemachine, Tilemaps), not the packages:
// nothing renders, the virtual camera only holds Follow and its lens, and a tilemap only keeps a
// collider type per cell.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        private Action listeners;
        public void AddListener(Action call) => listeners += call;
        public void Invoke() => listeners?.Invoke();
    }

    public class UnityEvent<T0>
    {
        private Action<T0> listeners;
        public void AddListener(Action<T0> call) => listeners += call;
        public void Invoke(T0 arg0) => listeners?.Invoke(arg0);
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new();
    }
}

namespace TMPro
{
    public class TMP_Text : MonoBehaviour
    {
        public string text;
        public Color color = new(1, 1, 1, 1);
    }

    public class TMP_InputField : MonoBehaviour
    {
        public string text = "";
        public UnityEvent<string> onSubmit = new();

        /// <summary>
        /// There is no keyboard focus to take.
        /// </summary>
        public void ActivateInputField()
        {
        }
    }
}

namespace Cinemachine
{
    public struct LensSettings
    {
        public float OrthographicSize;
    }

    public class CinemachineVirtualCamera : MonoBehaviour
    {
        public Transform Follow { get; set; }
        public LensSettings m_Lens;
    }
}

namespace UnityEngine.Tilemaps
{
    public class Tile
    {
        public enum ColliderType
        {
            None,
            Sprite,
            Grid
        }
    }

    public class Tilemap : Component
    {
        private readonly Dictionary<Vector3Int, Tile.ColliderType> colliderTypes = new();
        public void SetColliderType(Vector3Int position, Tile.ColliderType colliderType) => colliderTypes[position] = colliderType;
        public Tile.ColliderType GetColliderType(Vector3Int position) => colliderTypes.GetValueOrDefault(position);
    }

    /// <summary>
    /// There is no physics: the collider has no shapes to rebuild.
    /// </summary>
    public class TilemapCollider2D : Collider2D
    {
        public void ProcessTilemapChanges()
        {
        }
    }
}
