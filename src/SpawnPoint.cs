/*
 * Holds a spawn position for other code; OnEnable does nothing.
 */
using UnityEngine;

public class SpawnPoint : MonoBehaviour
{
    internal Vector3 mobjSpawnPos;

    void OnEnable()
    {

    }
}
