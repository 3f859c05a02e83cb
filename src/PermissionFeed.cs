/*
 * Shows one permission line per target: red 'No permission' while locked, and green with the
 * binary mask once completed.
 */
using UnityEngine;
using UnityEngine.UI;

public class PermissionFeed : UIPanelFeed
{
    public override void SetTarget(GameTarget _target)
    {
        switch (_target.state)
        {
            case TargetState.Locked:
                UIItemBase item = Set(_target.definition.eventID + ":  No permission", _target.definition.eventID);
                // Set once while the target is locked and kept on the reused row. On click it only
                // fills the mask into the console, and only if the target is completed by then.
                item.onClick = (_eventID) =>
                {
                    GameTarget target = gameTargetRegistry.Get(_eventID);
                    if (target.state == TargetState.Completed)
                    {
                        input.SetValue(target.definition.maskValue);
                    }

                };
                item.text.color = new Color(1f, 0f, 0f, 1f);
                break;

            case TargetState.Unlocked:
                // Keeps the locked text and leaves the color as it was.
                Set(_target.definition.eventID + ":  No permission", _target.definition.eventID);
                break;

            case TargetState.Completed:
                UIItemBase completedItem = Set(_target.definition.eventID + ":  " + _target.definition.toValueText(), _target.definition.eventID);
                completedItem.text.color = new Color(0f, 1f, 0f, 1f);
                break;
        }
    }
}
