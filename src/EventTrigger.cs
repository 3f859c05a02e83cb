/*
 * A one-shot zone: when the player enters, it runs the compilation step of the action registered
 * under this GameObject's name, plays the trigger sound and destroys itself.
 */
using UnityEngine;

public class EventTrigger : MonoBehaviour
{
    public GameContext context;
    public string eventID;

    void Awake()
    {
        // Searches the grandparent's children for the context, so the trigger must sit two levels
        // below that object.
        context = transform.parent.parent.GetComponentInChildren<GameContext>();
        eventID = this.name;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (!other.CompareTag("Player")) return;

        ExecuteEvent();

        context.player.playTriggerSfx();

        Destroy(gameObject); // 一次性事件，触发后销毁
    }

    void ExecuteEvent()
    {
        GameAction action = context.targetRegistry.Get(eventID).definition.action;
        if (action)
            action.Compilation(context);

    }
}
