using UnityEngine;

/// <summary>
/// Lobby screen. isShowTuijian: show the recommended-level entry when back in the lobby.
/// </summary>
public class LobbyUIController : MonoBehaviour
{
    public static bool isShowTuijian;
}
