using UnityEngine;

/// <summary>
/// Builds the game board when a game starts.
/// </summary>
public class GameStart : MonoBehaviour
{
    static GameStart gInstance;
    public static GameStart Instance
    {
        get
        {
            if (gInstance == null)
            {
                gInstance = FindObjectOfType<GameStart>();
            }
            return gInstance;
        }
    }

    public string GetUserName()
    {
        return System.Environment.UserName;
    }

    public void CreateGameBoard()
    {
    }

    public void CreateGameBoardNoMap()
    {
    }
}
