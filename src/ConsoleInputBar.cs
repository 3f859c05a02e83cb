/*
 * Drives the console where the player types an 8-bit mask for the selected target. Feed rows call
 * SetTarget and SetValue, and both rewrite the input as a '#define' line. On submit, the last
 * eight binary digits are parsed and compared with the target's mask. If they match, the target's
 * state decides whether the target is compiled (marked completed) or its action is run. Each
 * result is posted to the console feed.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ConsoleInputBar : MonoBehaviour
{
    public TMP_InputField inputField;
    public Button submitButton;
    public GameContext context;
    public UIPanelFeed consoleFeed;
    public GameTarget currentTarget;
    /// <summary>
    /// Goes up by one for each message and is used as the feed key, so every message gets a new row
    /// instead of overwriting the previous one.
    /// </summary>
    private int index;
    private byte value = 0;

    void Awake()
    {
        submitButton.onClick.AddListener(Submit);
        inputField.onSubmit.AddListener(OnSubmit);
    }

    private void submitText()
    {
        if (currentTarget != null)
        {
            // The value is written as eight binary digits; for example, 5 becomes 00000101.
            inputField.text = "#define " + currentTarget.definition.eventID + " " + System.Convert.ToString(value, 2).PadLeft(8, '0');
        }
    }

    public void SetTarget(string _eventID)
    {
        currentTarget = context.targetRegistry.Get(_eventID);
        submitText();
    }

    public void SetValue(byte _value)
    {
        value = _value;
        submitText();
    }

    void OnSubmit(string _text)
    {
        Submit();
    }

    /// <summary>
    /// Reads from the right, skips spaces and stops after eight 0/1 digits, so the '#define ID '
    /// prefix is never reached. Example: '#define Move 00000101' gives the bits 1,0,1,0,0,0,0,0
    /// starting at the low end, which is value 5. It returns false on any other character met
    /// before the eighth digit, and on fewer than eight digits.
    /// </summary>
    public static bool TryParseLast8Bits(string input, out byte value)
    {
        value = 0;

        if (string.IsNullOrEmpty(input))
            return false;

        int bitCount = 0;

        // 从后向前读
        for (int i = input.Length - 1; i >= 0; i--)
        {
            char c = input[i];

            // 跳过空格（可选）
            if (c == ' ')
                continue;

            if (c != '0' && c != '1')
                return false;

            if (c == '1')
                value |= (byte)(1 << bitCount);

            bitCount++;

            if (bitCount == 8)
                return true; // 已读取够8位
        }

        return false; // 不足8位
    }

    /// <summary>
    /// Blank input is ignored and the field is left as it is. With no target selected, the text is
    /// simply cleared.
    /// </summary>
    void Submit()
    {
        if (string.IsNullOrWhiteSpace(inputField.text))
            return;

        if (currentTarget != null)
        {
            if (TryParseLast8Bits(inputField.text, out byte parsedValue))
            {
                // The stored value is replaced even when the target later turns out to be locked.
                value = parsedValue;
            }
            else
            {
                consoleFeed.Set("输入非法!", index++.ToString());
                return;
            }

            // 检查权限
            if (currentTarget.state == TargetState.Locked)
            {
                consoleFeed.Set("没有" + currentTarget.definition.eventID + "的权限!", index++.ToString());
                return;
            }
            else if (value == currentTarget.definition.maskValue)
            {
                // A match on an Unlocked target compiles it to Completed. A match on a target that
                // is already Completed runs its action instead.
                if (currentTarget.state == TargetState.Unlocked)
                {
                    context.SetTargetCompleted(currentTarget.definition.eventID);
                    consoleFeed.Set("编译Mask: " + currentTarget.definition.eventID + "成功!", index++.ToString());
                }
                else
                {
                    currentTarget.definition.action.Execute(context);
                    consoleFeed.Set("执行Mask: " + currentTarget.definition.eventID + "权限成功!", index++.ToString());
                }
            }
            else
            {
                consoleFeed.Set("Mask: " + currentTarget.definition.eventID + "编译失败!", index++.ToString());
            }
        }
        // Reached after a match or a mismatch, or when no target is selected. Invalid input and
        // locked targets return earlier and keep their text.
        inputField.text = string.Empty;
        inputField.ActivateInputField(); // 让输入框自动重新获取焦点
    }

}
