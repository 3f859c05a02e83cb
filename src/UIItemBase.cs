/*
 * One feed row. It holds its text and eventID, and when MyOnClick runs it passes the eventID to
 * whatever handler the owning feed assigned.
 */
using System;
using TMPro;
using UnityEngine;

public class UIItemBase : MonoBehaviour
{
    [Header("UI References")]
    public TMP_Text text;

    [Header("Logic")]
    [SerializeField] private string eventID;
    public Action<string> onClick;
    public void Init(string _content, string _eventID)
    {
        text.text = _content;
        eventID = _eventID;
    }

    public void MyOnClick()
    {
        // Does nothing if no handler is assigned.
        onClick?.Invoke(eventID);
    }

    public string EventId => eventID;

}
