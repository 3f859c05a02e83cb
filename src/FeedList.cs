/*
 * Passes a target's current state to every listed feed so each feed can redraw its row for that
 * target.
 */
using System.Collections.Generic;
using UnityEngine;
public class FeedList : MonoBehaviour
{
    public List<UIPanelFeed> feeds;

    public void SetTarget(GameTarget _target)
    {
        foreach (UIPanelFeed feed in feeds)
        {
            feed.SetTarget(_target);
        }
    }
}
