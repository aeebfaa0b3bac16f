/*
 * Stores patrol settings but only resets the wait counter at start.
 */
using UnityEngine;

public class PatrolSimple : MonoBehaviour {

    public float speed = 1;
    private float waitTime;
    public float startWaitTime;

    public Transform[] moveSpots;

    // Use this for initialization
    void Start () {
        waitTime = startWaitTime;

    }
}
