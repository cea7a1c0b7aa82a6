/*
 * Tracks the game phase, starting at Prepare, and on each change raises GameStateChanged with the
 * new state first and the old state second. PrepareGame also stops the player and fish respawning;
 * RestartGame reloads the active scene after a delay.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : ManualSingletonMono<GameManager>
{
    public static event System.Action<GameState, GameState> GameStateChanged;

    private GameState gameState = GameState.Prepare;

    public void StartGame()
    {
        SetState(GameState.Playing);
    }

    public void GameOver()
    {
        SetState(GameState.GameOver);
    }

    public void PrepareGame()
    {
        PlayerController.Instance.start = false;
        FishManager.Instance.StopRepawnFish();
        SetState(GameState.Prepare);
    }

    public void RestartGame(float delay)
    {
        // Invoke finds ReloadScene by its name, so renaming that method breaks the restart.
        Invoke("ReloadScene", delay);
    }

    private void ReloadScene()
    {
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    private void SetState(GameState newState)
    {
        GameState oldState = gameState;
        gameState = newState;
        if (GameStateChanged != null)
        {
            GameStateChanged(newState, oldState);
        }
    }
}
