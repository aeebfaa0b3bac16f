/*
 * Keeps one persistent instance reachable through the static gm. It maps game events to scene
 * loads by build index: 1 starts a game, 2 is the win scene and 3 is the game-over scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public static GameManager gm;
    private void Awake()
    {
        // The first instance becomes gm, and any later copy destroys its own GameObject.
        if (gm == null)
        {
            gm = this;
        }
        else if (gm != this)
        {
            Destroy(this.gameObject);
        }
        DontDestroyOnLoad(this);
    }
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Win()
    {
        Debug.Log("WIN");
        SceneManager.LoadScene(2);
    }
    public void GameOver()
    {
        Debug.Log("GAME OVER");
        SceneManager.LoadScene(3);
    }
    public void ExitGame()
    {
        Debug.Log("Exit Game");
        Application.Quit();
    }
    public void StartGame()
    {
        Debug.Log("Starting Game anew");
        SceneManager.LoadScene(1);
    }
}
