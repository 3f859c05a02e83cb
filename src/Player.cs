/*
 * Sets the player's Rigidbody2D velocity from raw input on each physics step, and plays one-shot
 * sounds for triggers and teleports.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Rigidbody2D))]
public class Player : MonoBehaviour
{
    public float speed = 5f;
    public bool isMove = false;
    public AudioClip triggerSfx;
    public AudioClip tpSfx;
    private AudioSource audioSource;
    private Rigidbody2D rb;

    void Awake()
    {
        rb = GetComponent<Rigidbody2D>();
        // The AudioSource is fetched here but not required by an attribute, so it has to be added
        // to the same object.
        audioSource = GetComponent<AudioSource>();
    }
    public void playTriggerSfx()
    {
        audioSource.PlayOneShot(triggerSfx);
    }

    public void playTpSfx()
    {
        audioSource.PlayOneShot(tpSfx);
    }

    void FixedUpdate()
    {
        float x = Input.GetAxisRaw("Horizontal");
        float y = Input.GetAxisRaw("Vertical");

        // Until isMove is set, only a positive vertical input moves the player, straight up at
        // speed.
        if (!isMove)
        {
            // ⭐ 只允许“向上”
            Vector2 fakeInput = y > 0 ? Vector2.up : Vector2.zero;
            rb.velocity = fakeInput * speed;
        }
        else
        {
            // Normalizing keeps diagonal speed equal to speed: an input of (1,1) becomes about
            // (0.71,0.71).
            Vector2 fakeInput = new Vector2(x, y).normalized;
            rb.velocity = fakeInput * speed;
        }
    }

    void Start()
    {

    }

    void Update()
    {

    }
}
