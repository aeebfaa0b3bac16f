/*
 * Drives the level through Host.Play, as the console example does, and checks the game's scripts
 * by the state they leave behind: censor values, countdown text, positions, sprites and the active
 * scene. xUnit builds a new GameTests for each test, so the constructor rebuilds the level every
 * time. Time.time, the Input axes and any GameObject marked kept carry over from earlier tests.
 * Each key is 0.1 s of play, so a string of n keys advances n × 0.1 s, and the timings in the
 * assertions are counted that way.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine's state is static, as Unity's is: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays as the example does: the menu, then s for the level, whose people stand still.
public class GameTests
{
    readonly LevelSettings level;
    readonly PlayerController2D player;
    readonly CensoredPeople[] people;

    public GameTests()
    {
        // A test may set this static flag, so it is cleared first; the level is loaded at the end
        // of a step, so its objects are live once Play('s') returns.
        Application.isQuitting = false;
        Host.Start();
        Host.Play('s');
        level = Object.FindObjectOfType<LevelSettings>();
        player = Object.FindObjectOfType<PlayerController2D>();
        // FindObjectsOfType walks live objects in creation order, so people[0] to people[3] are
        // Person1 to Person4 at x -3, 5, 7 and 9.
        people = Object.FindObjectsOfType<CensoredPeople>();
        foreach (CensoredPeople person in people)
            person.wanderSpeed = 0;
        Object.FindObjectOfType<CensoringPeople>().wanderSpeed = 0;
    }

    /// <summary>
    /// A key with no binding, such as '.', only lets 0.1 s pass with the horizontal axis at 0.
    /// </summary>
    static void Play(string keys)
    {
        foreach (char key in keys)
            Host.Play(key);
    }

    static int Scene => SceneManager.GetActiveScene().buildIndex;

    float Countdown => float.Parse(level.countdownTimer.text);

    /// <summary>
    /// The whisper point sits 0.5 to the right of an unturned player, so this puts the point itself
    /// at x; it holds only while localScale.x is still 1.
    /// </summary>
    void WhisperAt(float x) => player.transform.position = new Vector3(x - 0.5f, 0, 0);

    [Fact]
    public void MenuLoadsTheScenesWithOneLastingGameManager()
    {
        GameManager manager = GameManager.gm;
        Assert.Equal(1, Scene);
        Assert.Same(manager, Object.FindObjectOfType<GameManager>());
        manager.Win();
        Play(".");
        Assert.Equal(2, Scene);
        manager.GameOver();
        Play(".");
        Assert.Equal(3, Scene);
        // Start registers the scenes again and loads the menu, whose builder makes a second
        // GameManager; the kept one survives the load, and Single expects just one to remain.
        Host.Start();
        Assert.Equal(0, Scene);
        Assert.Same(manager, Assert.Single(Object.FindObjectsOfType<GameManager>()));
        // In the menu, x calls ExitGame as well as pressing Cancel.
        Play("x");
        Assert.True(Application.isQuitting);
    }

    [Fact]
    public void PlayerMovesAndTurnsRoundWithItsWhisperPoint()
    {
        // Two keys are ten fixed steps, 0.2 s; the whisper point then sits at 1 + 0.5 = 1.5.
        Play("dd");
        Assert.Equal(1f, player.transform.position.x, 2);
        Assert.Equal(1.5f, player.whisperPoint.position.x, 2);
        // After turning, localScale.x is -1, so Transform.position puts the whisper point at x +
        // 0.5 × -1; the expected 0 means the player has stepped back to 0.5.
        Play("a");
        Assert.Equal(-1f, player.transform.localScale.x);
        Assert.Equal(0f, player.whisperPoint.position.x, 2);
    }

    [Fact]
    public void WhisperCostsTimeAtFullAndFreesSomeoneBelowFull()
    {
        CensoredPeople person = people[1];
        WhisperAt(5);
        Play("w");
        Assert.Equal("Whisper", player.GetComponent<Animator>().state);
        Assert.Equal(100f, person.currentCensorValue);
        Assert.Equal(55f, Countdown);
        person.currentCensorValue = 80;
        Play("......");
        // A press in a frame without a physics step is whispered on the next step.
        Input.PressButton("Whisper");
        PlayerLoop.Step(0);
        Play(".");
        Assert.Equal(35f, person.currentCensorValue);
        Play("....................");
        Assert.True(person.isFreed);
    }

    [Fact]
    public void WhisperWaitsOutItsRateAndCostsTimeAtACensoringPerson()
    {
        WhisperAt(-4.2f);
        Play("www...w");
        Assert.Equal(49f, Countdown);
    }

    [Fact]
    public void CensorBreakerWorksOnceOnPeopleInRangeOneSecondLater()
    {
        CensorBreaker breaker = Object.FindObjectOfType<CensorBreaker>();
        // Moved to x 20, out of the breaker's range around x 3, so its value should stay at 100.
        people[3].transform.position = new Vector3(20, 0, 0);
        WhisperAt(3);
        Play("w");
        Assert.Equal("uncensored", breaker.GetComponent<SpriteRenderer>().sprite.name);
        Assert.True(breaker.GetComponent<AudioSource>().isPlaying);
        // With the w key's own 0.1 s, eight more keys make 0.9 s since the press, so nothing has
        // changed yet; the next two keys pass one second.
        Play("........");
        Assert.Equal(100f, people[1].currentCensorValue);
        Play("..");
        Assert.Equal(new[] { 80f, 80f, 80f, 100f }, people.Select(p => p.currentCensorValue));
        // A second whisper at the breaker must change nothing.
        Play("......w..........");
        Assert.Equal(new[] { 80f, 80f, 80f, 100f }, people.Select(p => p.currentCensorValue));
    }

    [Fact]
    public void FreedPersonGetsOneBonusFreesWhomItTouchesAndCountsOnceAtTheGatherPoint()
    {
        CensoredPeople freed = people[1], other = people[2];
        other.currentCensorValue = 80;
        freed.ReceiveFreedom(100);
        freed.ReceiveFreedom(100);
        // At one position their distance is 0, under the 0.5 + 0.5 of their colliders, and the
        // pair is new, so the next step's SendTriggers sends OnTriggerEnter2D to both.
        freed.transform.position = other.transform.position;
        Play(".");
        Assert.Equal(70f, other.currentCensorValue);
        Assert.Equal(70f, Countdown);
        Assert.Equal(freed.freedomColor, freed.GetComponent<SpriteRenderer>().color);
        // 70 keys give 7 s for the freed person to be counted at the gather point at (0, 3).
        Play(new string('.', 70));
        Assert.Equal("1 / 4", level.receivedFreedom.text);
    }

    [Fact]
    public void CensoringPersonAddsCensorButNeverAboveFull()
    {
        CensoringPeople censoring = Object.FindObjectOfType<CensoringPeople>();
        people[0].currentCensorValue = 95;
        people[1].currentCensorValue = 80;
        // Each move makes a new overlapping pair, so each Play(".") sends one trigger; 95 plus 10
        // would pass 100, while 80 rises to 90.
        censoring.transform.position = people[0].transform.position;
        Play(".");
        censoring.transform.position = people[1].transform.position;
        Play(".");
        Assert.Equal(100f, people[0].currentCensorValue);
        Assert.Equal(90f, people[1].currentCensorValue);
    }

    [Fact]
    public void PoliceWalkStopWhispersSetPeopleBackAndCostThePlayerTime()
    {
        Patrol police = Object.FindObjectOfType<Patrol>();
        police.transform.position = new Vector3(14.5f, 0, 0);
        // With both spots at 12.5 the walk stays on one line, and after 1 s the police is expected
        // at 13.5.
        foreach (Transform spot in police.moveSpots)
            spot.position = new Vector3(12.5f, 0, 0);
        Play("..........");
        Assert.Equal(13.5f, police.transform.position.x, 2);

        CensoredPeople person = people[3];
        person.currentCensorValue = 80;
        WhisperAt(9);
        Play("w");
        police.transform.position = person.transform.position;
        Play(".");
        Assert.Equal(100f, person.currentCensorValue);
        Assert.False(person.heardWhisper);
        Assert.Equal(54f, Countdown);
        Play("....................");
        Assert.Equal(100f, person.currentCensorValue);
    }

    [Fact]
    public void CheatFreesEveryoneAndTheirArrivalWinsTheLevel()
    {
        Assert.Equal("0 / 4", level.receivedFreedom.text);
        Play("ccc");
        Assert.DoesNotContain(people, p => p.isFreed);
        Play("c");
        Assert.All(people, p => Assert.True(p.isFreed));
        // Up to 100 keys, 10 s, for the freed people to arrive; the loop stops as soon as the
        // scene changes.
        for (int i = 0; i < 100 && Scene == 1; i++)
            Play(".");
        Assert.Equal(2, Scene);
    }

    [Fact]
    public void CountdownRunsDownToGameOverAndCancelExits()
    {
        // In the level, x presses Cancel; play goes on here, because only Program stops on
        // isQuitting.
        Play("x");
        Assert.True(Application.isQuitting);
        // Counting the x key, 591 keys are 59.1 s of the 60-second countdown; ten more keys take
        // it past zero.
        Play(new string('.', 590));
        Assert.Equal(1f, Countdown);
        Assert.Equal(1, Scene);
        Play("..........");
        Assert.Equal(3, Scene);
    }
}
