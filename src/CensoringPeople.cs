/*
 * A wandering censor agent that uses the same random-step movement as censored people. When it
 * touches an unfreed person below full censor, it raises that person's level by bypassCensor.
 */
using UnityEngine;

public class CensoringPeople : MonoBehaviour
{
    public float bypassCensor = 10f;
    public bool isWandering = true;
    public float wanderSpeed = 0.2f;
    [HideInInspector]
    internal Vector3[] moveDirections = new Vector3[4] { Vector3.right, Vector3.left, Vector3.zero, Vector3.zero };
    public Vector2 decisionTime = new Vector2(1, 4);
    private Rigidbody2D rb;
    private float number;
    private bool atGatherPoint;
    private Transform thisTransform;
    [HideInInspector]
    internal float decisionTimeCount;
    [HideInInspector]
    internal int currentMoveDirection;
    public bool heardWhisper = false;
    LevelSettings ls;
    // Start is called before the first frame update
    void Start()
    {
        ls = FindObjectOfType<LevelSettings>();
        rb = GetComponent<Rigidbody2D>();
        number = Random.Range(-3f, 3f);
        thisTransform = this.transform;
        decisionTimeCount = Random.Range(decisionTime.x, decisionTime.y);
        ChooseMoveDirection();
    }

    void FixedUpdate()
    {
        if (isWandering)
        {
            // Moves the transform rather than the Rigidbody2D. At wanderSpeed 0.2 with a side
            // direction chosen, that is 0.2 units per second.
            thisTransform.position += moveDirections[currentMoveDirection] * Time.fixedDeltaTime * wanderSpeed;
            // Counts down the current step, then draws a new duration and direction.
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
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("People"))
        {
            // Skips freed people and those already at full censor. Example: 95 plus 10 becomes
            // 105, which ReceiveCensor clamps to 100.
            if (!collision.GetComponent<CensoredPeople>().isFreed && collision.GetComponent<CensoredPeople>().currentCensorValue < collision.GetComponent<CensoredPeople>().censorValue)
            {
                collision.GetComponent<CensoredPeople>().ReceiveCensor(bypassCensor);
                Debug.Log($"{collision.name} got censored by another User");
            }
        }
    }

    private void ChooseMoveDirection()
    {
        // Picks an index 0–3, because the int overload excludes the upper bound.
        currentMoveDirection = Mathf.FloorToInt(Random.Range(0, moveDirections.Length));
    }
}
