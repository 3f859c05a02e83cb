/*
 * A base for feeds that keep one row per eventID. Subclasses override SetTarget and call Set. Set
 * creates a row from the prefab the first time an ID is seen, and after that only replaces that
 * row's text, keeping its position, color and click handler.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIPanelFeed : MonoBehaviour
{
    [Header("Item Prefab")]
    public UIItemBase itemPrefab;
    public GameTargetRegistry gameTargetRegistry;
    public ConsoleInputBar input;

    // 内部列表
    private List<UIItemBase> items = new List<UIItemBase>();
    /// <summary>
    /// Maps each eventID to its row so that repeated Set calls update the row instead of adding a
    /// new one.
    /// </summary>
    private Dictionary<string, UIItemBase> lookup = new();


    // ⭐ 统一对外入口
    public virtual void SetTarget(GameTarget _target)
    {

    }

    // 工具：向列表添加 item
    public UIItemBase Set(string _content, string _eventId)
    {
        UIItemBase item;

        if (!lookup.ContainsKey(_eventId))
        {
            item = Instantiate(itemPrefab, transform);
            item.Init(_content, _eventId);
            items.Add(item);
            lookup[_eventId] = item;
        }
        else
        {
            item = lookup[_eventId];
            item.text.text = _content;
        }
        return item;
    }

    public IEnumerable<UIItemBase> Items => items;

}
