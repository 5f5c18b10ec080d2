using UnityEngine;

/// <summary>
/// A trigger on the track that adds baseSeconds to the checkpoint time when the player passes it
/// in order.
/// </summary>
public class Checkpoint : MonoBehaviour
{
    public float baseSeconds;   // Seconds added to the checkpoint time

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
            PlayerStats.instance.TryToCheckPoint(this);
    }
}
