using UnityEngine;

/// <summary>
/// World map menu. isFirstInGame mirrors BearMainController.isFirstInGame
/// (1: back to the level list, 2: replay or next level).
/// </summary>
public class menuMapController : MonoBehaviour
{
    public static int isFirstInGame;
}
