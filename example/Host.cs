// The engine's host part, on the stand-in for Unity: it makes the scenes by build index in code, with blank
// sprites, turns keys into input and runs the player loop.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    const int PeopleLayer = 8, CensoringLayer = 9, ObjectLayer = 10;
    static readonly Dictionary<char, string> buttons = new Dictionary<char, string> { ['w'] = "Whisper", ['c'] = "Cheat", ['x'] = "Cancel" };

    // Registers the scenes (0 the menu, 1 the level, 2 won, 3 game over) and loads the menu.
    public static void Start()
    {
        SceneManager.buildSettings[0] = () => new GameObject("GameManager").AddComponent<GameManager>();
        SceneManager.buildSettings[1] = Level;
        SceneManager.buildSettings[2] = SceneManager.buildSettings[3] = () => { };
        SceneManager.LoadScene(0);
        PlayerLoop.Step();
    }

    // A key is 0.1 s of play, five fixed steps with it held; a button is down on the first step only.
    // Outside the level, s is the Start button and x the Exit button.
    public static void Play(char key)
    {
        if (SceneManager.GetActiveScene().buildIndex != 1)
        {
            if (key == 's')
                GameManager.gm.StartGame();
            if (key == 'x')
                GameManager.gm.ExitGame();
        }
        Input.SetAxis("Horizontal", key == 'a' ? -1 : key == 'd' ? 1 : 0);
        if (buttons.TryGetValue(key, out string button))
            Input.PressButton(button);
        for (int i = 0; i < 5; i++)
            PlayerLoop.Step();
    }

    static void Level()
    {
        LevelSettings level = Place("LevelSettings", 0).AddComponent<LevelSettings>();
        level.gatherPoint = Place("GatherPoint", 0, 3).transform;
        level.levelCountdown = 60;
        level.receivedFreedom = Place("FreedText", 0).AddComponent<Text>();
        level.countdownTimer = Place("CountdownText", 0).AddComponent<Text>();

        GameObject player = Body(Place("Player", 0), "player");
        player.AddComponent<Animator>();
        PlayerController2D controller = player.AddComponent<PlayerController2D>();
        controller.whisperPoint = new GameObject("WhisperPoint").transform;
        controller.whisperPoint.parent = player.transform;
        controller.whisperPoint.localPosition = new Vector3(0.5f, 0, 0);
        controller.peopleLayers = 1 << PeopleLayer | 1 << CensoringLayer;
        controller.objectLayers = 1 << ObjectLayer;

        float[] peopleX = { -3, 5, 7, 9 };
        for (int i = 0; i < peopleX.Length; i++)
            Body(Place("Person" + (i + 1), peopleX[i], tag: "People", layer: PeopleLayer), "person").AddComponent<CensoredPeople>().censoredColor = new Color(0.2f, 0.2f, 0.2f);
        Body(Place("CensoringPerson", -4.2f, tag: "CensoringPeople", layer: CensoringLayer), "censoring").AddComponent<CensoringPeople>();

        Patrol police = Body(Place("Police", 14.5f, tag: "Enemy"), "police").AddComponent<Patrol>();
        police.moveSpots = new[] { Place("MoveSpot1", 10.5f).transform, Place("MoveSpot2", 14.5f).transform };
        police.startWaitTime = 1;
        police.touchPenalty = 5;

        GameObject breakerObject = Body(Place("CensorBreaker", 3, layer: ObjectLayer), "censored");
        breakerObject.AddComponent<AudioSource>();
        CensorBreaker breaker = breakerObject.AddComponent<CensorBreaker>();
        breaker.uncensored = new Sprite { name = "uncensored" };
        breaker.peopleLayers = 1 << PeopleLayer;
    }

    static GameObject Place(string name, float x, float y = 0, string tag = "Untagged", int layer = 0)
    {
        var gameObject = new GameObject(name) { tag = tag, layer = layer };
        gameObject.transform.position = new Vector3(x, y, 0);
        return gameObject;
    }

    // What can be seen and touched: a blank sprite, a collider and a body.
    static GameObject Body(GameObject gameObject, string sprite)
    {
        gameObject.AddComponent<SpriteRenderer>().sprite = new Sprite { name = sprite };
        gameObject.AddComponent<Collider2D>();
        gameObject.AddComponent<Rigidbody2D>();
        return gameObject;
    }
}
