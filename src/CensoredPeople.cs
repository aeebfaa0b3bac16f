/*
 * Models a person whose censor level starts at censorValue and drops as freedom arrives from
 * whispers, freed neighbours or the cheat. Censoring people who touch them push it back up. Until
 * freed they drift in random timed steps, and each physics step tints the sprite by the current
 * level. Reaching zero runs Freedom, which grants a time bonus and ends wandering. FixedUpdate
 * then walks the body to a spot beside the gather point and counts it as freed on arrival.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class CensoredPeople : MonoBehaviour
{
    public float censorValue = 100f;
    public float bypassFreedom = 10f;
    public bool isFreed = false;
    public float speed = 2f;
    public float currentCensorValue;
    public bool isWandering = true;
    public float wanderSpeed = 0.2f;
    [HideInInspector]
    internal Vector3[] moveDirections = new Vector3[4] { Vector3.right, Vector3.left, Vector3.zero, Vector3.zero };
    /// <summary>
    /// x is the shortest and y the longest time, in seconds, before a new direction is picked.
    /// </summary>
    public Vector2 decisionTime = new Vector2(1, 4);
    private SpriteRenderer rend;
    private Color lerpedColor;
    public Color censoredColor;
    public Color freedomColor;
    private Rigidbody2D rb;
    private LevelSettings ls;
    /// <summary>
    /// Random horizontal offset in -3..3 added to the gather point, which spreads arrivals
    /// sideways.
    /// </summary>
    private float number;
    /// <summary>
    /// Set on arrival so poepleFreed is incremented once per person.
    /// </summary>
    private bool atGatherPoint;
    private Transform thisTransform;
    private float bonus = 10f;
    [HideInInspector]
    internal float decisionTimeCount;
    [HideInInspector]
    internal int currentMoveDirection;
    public bool heardWhisper = false;
    // Start is called before the first frame update
    void Start()
    {
        ls = FindObjectOfType<LevelSettings>();
        rend = GetComponentInChildren<SpriteRenderer>();
        rb = GetComponent<Rigidbody2D>();
        currentCensorValue = censorValue;
        number = Random.Range(-3f, 3f);
        thisTransform = this.transform;
        decisionTimeCount = Random.Range(decisionTime.x, decisionTime.y);
        ChooseMoveDirection();
        // Replaces any inspector value with a random hue at full saturation and brightness 0.5–1.
        freedomColor = Random.ColorHSV(0f, 1f, 1f, 1f, 0.5f, 1f);
    }

    void FixedUpdate()
    {
        if (isWandering)
        {
            thisTransform.position += moveDirections[currentMoveDirection] * Time.fixedDeltaTime * wanderSpeed;
            if (decisionTimeCount > 0)
            {
                decisionTimeCount -= Time.fixedDeltaTime;
            }
            else
            {
                decisionTimeCount = Random.Range(decisionTime.x, decisionTime.y);
                ChooseMoveDirection();
            }
        }

        // The blend factor is current/censorValue: 100 of 100 shows censoredColor, 40 of 100 lies
        // 40% of the way from freedomColor toward censoredColor, and Color.Lerp clamps negative
        // levels to freedomColor.
        lerpedColor = Color.Lerp(freedomColor, censoredColor, currentCensorValue/censorValue);
        rend.color = lerpedColor;
        

        // Freedom clears isWandering, so only freed people who have not yet arrived take this
        // branch.
        if (isWandering == false && isFreed && !atGatherPoint)
        {
            Vector2 gatherLocation = new Vector2(ls.gatherPoint.position.x + number, ls.gatherPoint.position.y);
            Vector2 newPos = Vector2.MoveTowards(rb.position, gatherLocation, speed * Time.fixedDeltaTime);
            rb.MovePosition(newPos);
            // Arrival counts within 0.1 units.
            if (Vector2.Distance(rb.position, gatherLocation) < 0.1f)
            {
                atGatherPoint = true;
                ls.poepleFreed++;
            }
        }
    }

    public void ReceiveFreedom(float freedom)
    {
        if (!isFreed)
        {
            // Example: at 90, a whisper of 45 gives 45, and a second one gives 0, which frees the
            // person.
            currentCensorValue -= freedom;
            if (currentCensorValue <= 0)
            {
                // Freedom runs before isFreed is set, and any overshoot below zero is kept.
                Freedom();
                isFreed = true;
            }
        }
    }

    public void ReceiveCensor(float censor)
    {
        if (!isFreed)
        {
            currentCensorValue += censor;
            // Clamps at censorValue: 95 plus 10 is stored as 100.
            if (currentCensorValue >= censorValue)
            {
                currentCensorValue = censorValue;
            }
        }
    }

    public void GetCensored()
    {
        if (!isFreed)
        {
            // Jumps straight back to full censor unless the person is already freed.
            currentCensorValue = censorValue;
        }
    }

    /// <summary>
    /// Applies freedom now and again every 2 seconds by restarting itself. Once the person is
    /// freed, the repeats have no effect because ReceiveFreedom ignores freed people.
    /// </summary>
    public IEnumerator ReceiveWhisper(float freedom)
    {
        // Stays true in this code, so PlayerController2D starts this loop at most once per person.
        heardWhisper = true;
        ReceiveFreedom(freedom);
        yield return new WaitForSeconds(2f);
        StartCoroutine(ReceiveWhisper(freedom));
    }

    private void Freedom()
    {
        Debug.Log($"{this.transform.name} has gained freedom!");
        ls.TimeBonus(bonus);
        isWandering = false;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("People"))
        {
            // Only contact with a freed People-tagged person lowers this level, by bypassFreedom.
            if (collision.GetComponent<CensoredPeople>().isFreed)
            {
                ReceiveFreedom(bypassFreedom);
            }
        }
    }

    private void ChooseMoveDirection()
    {
        // Random.Range with int arguments excludes the upper bound, giving an index 0–3.
        // FloorToInt leaves it unchanged.
        currentMoveDirection = Mathf.FloorToInt(Random.Range(0, moveDirections.Length));
    }
}
