using UnityEngine;

/// <summary>
/// On a coin for pet 3's gold magnet. isFly: the coin is flying to the hero.
/// </summary>
public class pet3CollectGold : MonoBehaviour
{
    public bool isFly;
}
