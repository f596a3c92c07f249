using UnityEngine;

/// <summary>
/// View of boss 2 (fire boss). attBoss is on while FireBossControl's fire burns.
/// </summary>
public class Boss2View : MonoBehaviour
{
    public bool attBoss;
}
