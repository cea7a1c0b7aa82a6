/// <summary>
/// The phases of a round that GameManager moves between.
/// </summary>
public enum GameState
{
    Prepare,
    Playing,
    PreGameOver,
    GameOver
}
