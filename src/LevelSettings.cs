/*
 * Runs one level by counting down seconds from levelCountdown. It loads game over when the count
 * reaches zero, and the win scene when the freed count equals the number of People-tagged objects
 * found at Start. It also handles the cheat and cancel buttons, applies time penalties and
 * bonuses, and shows the freed count and timer.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSettings : MonoBehaviour
{
    public Transform gatherPoint;
    public int peopleToBeFreed;
    /// <summary>
    /// Incremented by CensoredPeople when a freed person reaches gatherPoint.
    /// </summary>
    public int poepleFreed;
    public int levelCountdown;
    public Text receivedFreedom;
    public Text countdownTimer;
    private float countdown;
    private bool cheatPressed;
    private bool cancelPressed;
    public GameObject[] peopleInLevel;
    private void Awake()
    {
        
    }
    // Start is called before the first frame update
    void Start()
    {
        countdown = levelCountdown;
        peopleInLevel = GameObject.FindGameObjectsWithTag("People");
        // With no People-tagged objects this is 0, which already equals poepleFreed, so Win is
        // called on the first physics step.
        peopleToBeFreed = peopleInLevel.Length;
    }

    // Buttons are read once a frame, here, and handled on the next physics step, so a press in a frame with no
    // physics step or with several is neither lost nor doubled.
    void Update()
    {
        cheatPressed |= Input.GetButtonDown("Cheat");
        cancelPressed |= Input.GetButtonDown("Cancel");
    }

    void FixedUpdate()
    {
        if (countdown > 0)
        {
            countdown -= Time.fixedDeltaTime;
        }
        else if (countdown <= 0)
        {
            // Called again on every physics step while the count stays at or below zero, until the
            // scene changes.
            GameManager.gm.GameOver();
        }

        if (poepleFreed == peopleToBeFreed)
        {
            GameManager.gm.Win();
        }

        if (cheatPressed)
        {
            cheatPressed = false;
            Debug.Log("Cheated freedom to all people");
            foreach(GameObject people in peopleInLevel)
            {
                // Gives 30 per press, so a person at 100 needs four presses (70, 40, 10, then
                // -20).
                people.GetComponent<CensoredPeople>().ReceiveFreedom(30);
            }
        }

        if (cancelPressed)
        {
            cancelPressed = false;
            GameManager.gm.ExitGame();
        }
    }
    private void OnGUI()
    {
        receivedFreedom.text = poepleFreed.ToString() + " / " + peopleToBeFreed.ToString();
        // Shows whole seconds.
        countdownTimer.text = Mathf.Round(countdown).ToString();
    }

    public void TimePenalty(float penalty)
    {
        // The count can go below zero, and the next physics step then calls GameOver.
        countdown -= penalty;
        Debug.Log("Countdown was reduced by " + penalty);
    }
    public void TimeBonus(float bonus)
    {
        countdown += bonus;
        Debug.Log("Countdown was raised by " + bonus);
    }
}
