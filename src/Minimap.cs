using UnityEngine;

/// <summary>
/// Keeps a top-down token and camera over the player and places a marker for every checkpoint.
/// </summary>
public class Minimap : MonoBehaviour
{

    public Camera minimapCamera;        // Reference to our minimap camera
    public Transform playerToken;       // Reference to our player icon on the minimap
    public GameObject checkpointPrefab; // Reference to our prefab that represents the checkpoints on our minimap

    private Transform player;            // A simple reference to our player

    private Vector3 playerPosition;     // A position holder to store our player position on the world space
    private Quaternion playerRotation;  // A rotation holder to store our player rotation on the world space

    void Awake()
    {
        GameManager.onGameStartEvent += GameStart;
    }

    void Start()
    {
        foreach (Checkpoint checkpoint in PlayerStats.instance.checkpoints)
        {
            // Markers sit 40 units above each checkpoint, under the token height of 90 and the
            // camera at 190.
            GameObject checkpointToken = Instantiate(checkpointPrefab, checkpoint.transform.position + Vector3.up * 40.0f, checkpointPrefab.transform.rotation) as GameObject;
            checkpointToken.transform.parent = transform;
            checkpointToken.transform.localScale = new Vector3(0.04f, 0.04f, 0.04f);
        }
    }

    void GameStart()
    {
        player = GameManager.instance.bike.transform;
    }

    void LateUpdate()
    {
        // player is null until the first game start, so nothing moves on the menu.
        if (player != null)
        {
            playerPosition = player.position;
            playerPosition.y = 90f;
            playerToken.position = playerPosition;

            playerRotation = player.rotation;
            playerToken.rotation = playerRotation * Quaternion.Euler(90, 0, 0);

            minimapCamera.transform.position = playerToken.position + Vector3.up * 100.0f;
            // Passing player.forward as the up vector makes the map rotate so the player's heading
            // points up.
            minimapCamera.transform.LookAt(playerToken.position, player.forward);
        }
    }
}
