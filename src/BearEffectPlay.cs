using UnityEngine;

/// <summary>
/// Screen effects carried by the camera; petSkill: one per pet skill, shown while it runs.
/// </summary>
[System.Serializable]
public class BearEffectPlay
{
    public GameObject[] petSkill = new GameObject[0];
}
