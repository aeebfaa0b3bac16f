/*
 * Moves the player horizontally from the input axis and turns the sprite to face the way it moves.
 * A Whisper press, limited by whisperRate, acts on everything within whisperRange of whisperPoint.
 * It starts repeating freedom on partly censored people and costs time for fully censored or
 * censoring ones. It also triggers CensorBreaker objects not yet used. Touching an Enemy costs
 * time through LevelSettings.
 */
using UnityEngine;

public class PlayerController2D : MonoBehaviour
{
    public float moveSpeed = 5f;
    public float jumpForce = 5f;
    public float fallMultiplier = 2.5f;
    public float lowJumpMultiplier = 2f;
    public float whisperRange = .5f;
    public float whisperFreedomValue = 45f;
    public float whisperRate = 2f;
    /// <summary>
    /// Seconds taken off the level countdown for each refused whisper.
    /// </summary>
    private float penalty = 5f;
    private bool facingRight = true;
    public Vector3 movement;
    private Rigidbody2D rb;
    public Transform whisperPoint;
    public LayerMask peopleLayers;
    public LayerMask objectLayers;
    private float nextWhisperTime = 0f;
    private bool whisperPressed;
    LevelSettings ls;
    Animator anim;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        ls = FindObjectOfType<LevelSettings>();
    }

    // Buttons are read once a frame, here, and handled on the next physics step, so a press in a frame with no
    // physics step or with several is neither lost nor doubled.
    void Update()
    {
        whisperPressed |= Input.GetButtonDown("Whisper");
    }

    void FixedUpdate()
    {
        // The axis value lies in -1..1, so full input at moveSpeed 5 moves 5 units per second.
        movement = new Vector3(Input.GetAxis("Horizontal"), 0f, 0f);

        transform.position += movement * Time.fixedDeltaTime * moveSpeed;
        // Zero input keeps the current facing.
        if (!facingRight && movement.x > 0)
        {
            Flip();
        }
        else if (facingRight && movement.x < 0)
        {
            Flip();
        }

        if (Time.time >= nextWhisperTime)
        {
            if (whisperPressed)
            {
                Whisper();
                // A whisperRate of 2 gives a 0.5 second wait. Time.time read in FixedUpdate is the
                // physics-step time.
                nextWhisperTime = Time.time + 1f / whisperRate;
            }
        }
        // Cleared on every step, so a press made during the wait is dropped rather than queued.
        whisperPressed = false;
    }

    void Flip()
    {
        facingRight = !facingRight;
        Vector3 theScale = transform.localScale;
        theScale.x *= -1;
        transform.localScale = theScale;
    }

    public void Whisper()
    {
        anim.Play("Whisper");
        // Each collider found is handled on its own, so one whisper can cost several penalties.
        Collider2D[] peopleToWhisperTo = Physics2D.OverlapCircleAll(whisperPoint.position, whisperRange, peopleLayers);

        //Filter objects
        foreach (Collider2D people in peopleToWhisperTo)
        {
            if (people.CompareTag("People"))
            {
                CensoredPeople person = people.GetComponent<CensoredPeople>();
                // Exact equality means the person is at full censor, and whispering to them costs
                // the penalty.
                if (!person.isFreed && person.currentCensorValue == person.censorValue)
                {
                    Debug.Log("Whispered to " + people.name + ", but they didn't listen!");
                    ls.TimePenalty(penalty);
                }
                else if (!person.isFreed && person.currentCensorValue != person.censorValue && !person.heardWhisper)
                {
                    // The coroutine runs on the person's component, so it keeps going
                    // independently of the player.
                    person.StartCoroutine(person.ReceiveWhisper(whisperFreedomValue));
                    Debug.Log("Whispered to " + people.name);
                }
            }
            else if (people.CompareTag("CensoringPeople"))
            {
                Debug.Log("Whispered to " + people.name + ", but they can't be changed!");
                ls.TimePenalty(penalty);
            }
        }

        //Interact with objects

        Collider2D[] objectsToInteractWith = Physics2D.OverlapCircleAll(whisperPoint.position, whisperRange, objectLayers);

        foreach (Collider2D item in objectsToInteractWith)
        {
            // Only objects whose isUsed is false start CensorBreak.
            if (!item.GetComponent<CensorBreaker>().isUsed)
            {
                item.GetComponent<CensorBreaker>().StartCoroutine(item.GetComponent<CensorBreaker>().CensorBreak());
                Debug.Log($"Interacted with {item.name}");
            }
        }
    }

    private void OnDrawGizmosSelected()
    {
        if (whisperPoint == null)
            return;

        // Draws the whisper area in the editor while the player is selected.
        Gizmos.DrawWireSphere(whisperPoint.position, whisperRange);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Enemy"))
        {
            Debug.Log(collision.name + " got into trouble with the Censor-Police");
            // The penalty amount comes from the Patrol component on the touching object.
            ls.TimePenalty(collision.GetComponent<Patrol>().touchPenalty);
        }
    }
}
