/*
 * Moves a guard between random spots each physics step, pausing near each, and censors touched
 * people who are neither freed nor at full censor value.
 */
using UnityEngine;

public class Patrol : MonoBehaviour {
    public float speed = 1;
    private float waitTime;
    public float startWaitTime;

    public Transform[] moveSpots;
    private int randomSpot;

    public float touchPenalty;


    // Use this for initialization
    void Start () {
        waitTime = startWaitTime;

        // Upper bound is exclusive, so any index from 0 to Length - 1.
        randomSpot = Random.Range(0, moveSpots.Length);

    }
	
	void FixedUpdate () {
        transform.position = Vector2.MoveTowards(transform.position, moveSpots[randomSpot].position, speed * Time.fixedDeltaTime);

        // Within 0.2 units counts as arrived; startWaitTime 2 at 0.02 s steps waits about 100
        // steps.
        if (Vector2.Distance(transform.position, moveSpots[randomSpot].position) < .2f)
        {
            if (waitTime <= 0)
            {
                // The new spot may equal the current one, giving another wait in place.
                randomSpot = Random.Range(0, moveSpots.Length);
                waitTime = startWaitTime;
            }
            else
            {
                waitTime -= Time.fixedDeltaTime;
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("People"))
        {
            CensoredPeople suspect = collision.GetComponent <CensoredPeople>();

            if (suspect.isFreed == false)
            {
                if (suspect.currentCensorValue < suspect.censorValue)
                {
                    Debug.Log(collision.name + " got censored by the Censor-Police");
                    suspect.heardWhisper = false;
                    // Halts the suspect's running coroutines before censoring it.
                    suspect.StopAllCoroutines();
                    suspect.GetCensored();
                }
            }
        }
    }
}
