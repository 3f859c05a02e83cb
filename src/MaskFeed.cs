/*
 * Draws each target as a '#define' line whose text and color follow its state: a black placeholder
 * while locked, yellow with the unlock hint, and green with the binary mask once completed.
 */
using UnityEngine;
using UnityEngine.UI;

public class MaskFeed : UIPanelFeed
{
    public override void SetTarget(GameTarget _target)
    {
        switch (_target.state)
        {
            case TargetState.Locked:
                UIItemBase item = Set("// #define " + _target.definition.eventID + " ------", _target.definition.eventID);
                // Only locked rows get a handler, but Set reuses the row, so the handler stays
                // after the state changes. It therefore reads the target's state again on each
                // click and fills in the mask only once the target is completed.
                item.onClick = (_eventID) =>
                {
                    GameTarget target = gameTargetRegistry.Get(_eventID);
                    input.SetTarget(_eventID);
                    if (target.state == TargetState.Completed)
                    {
                        input.SetValue(target.definition.maskValue);
                    }
                };
                item.text.color = new Color(0f, 0f, 0f, 1f);
                break;

            case TargetState.Unlocked:
                UIItemBase unlockedItem = Set("// #define " + _target.definition.eventID + " (" + _target.definition.unlockedText + ")", _target.definition.eventID);
                unlockedItem.text.color = new Color(1f, 1f, 0f, 1f);
                break;

            case TargetState.Completed:
                UIItemBase completedItem = Set("#define " + _target.definition.eventID + " " + _target.definition.toValueText(), _target.definition.eventID);
                completedItem.text.color = new Color(0f, 1f, 0f, 1f);
                break;
        }
    }
}
