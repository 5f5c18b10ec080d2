using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Follows the bike in chase, front or cinematic mode; disabled outside a game so target is never
/// read before OnStart sets it.
/// </summary>
public class PlayerCamera : SingletonBehaviour<PlayerCamera>
{

    // A reference to our different camera modes
    public enum CameraModes { normal, front, cinematic };

    public CameraModes mode;        // Holder for our current camera mode

    private Transform target;       // Reference to the target to follow
    private BikeBehaviour bike;   // Reference to our player (project)
    private float baseFov;          // Holder for our base Field of View (changes based on SpeedModifier)

    private Vector3 dampVel; // Our Vector3 used to smoothly dampen our camera formation
    private int cinameticMode;
    private Vector3 positionVelocity;

    void Awake()
    {
        // Grab our base FoV from our main Camera
        baseFov = Camera.main.fieldOfView;
    }

    void Start()
    {
        // Disable our player camera from the beginning of the game
        // We'll re-enable it on the OnStart event callback
        enabled = false;

        GameManager.onGameStartEvent += OnStart;
        GameManager.onGameEndEvent += OnEnd;

        // Always start with the normal mode
        mode = CameraModes.normal;
    }

    public void ChangeMode(CameraModes mode)
    {
        // Change our target depending on the requested camera mode
        if (mode == CameraModes.normal)
            target = bike.transform;
        else if (mode == CameraModes.front)
        {
            target = bike.frontCamera;
            // Resets the speed-based FoV widening applied in normal mode.
            Camera.main.fieldOfView = baseFov;
        }
        else if (mode == CameraModes.cinematic)
        {
            target = bike.transform;
            Camera.main.fieldOfView = baseFov;
            // Each switch into cinematic starts another coroutine chain; chains stop only once
            // mode leaves cinematic.
            StartCoroutine(ChangeCinematicMode(3f));
        }

        // Set our current mode with the mode we just picked
        this.mode = mode;
    }

    void OnStart()
    {
        // When a game starts, we update our player reference
        target = GameManager.instance.bike.transform;
        bike = target.GetComponent<BikeBehaviour>();

        // Enable our player camera
        enabled = true;

        ChangeMode(CameraModes.normal);
    }

    void OnEnd()
    {
        // Disable our player camera when the game ends
        enabled = false;
    }

    void LateUpdate()
    {
        if (mode == CameraModes.normal)
        {
            // Set our camera position and rotation to match our target (the player bike)
            transform.position = target.position - target.forward * 3.5f + Vector3.up * 2.5f;
            transform.LookAt(target.position + Vector3.up * 1.2f);

            // Change our Field of View depending on the player speed
            Camera.main.fieldOfView = baseFov + ((bike.speed / bike.maxSpeed) * 40.0f);
        }
        else if (mode == CameraModes.front)
        {
            // Set our camera position and rotation to match our target (the front camera of player bike)
            transform.position = target.position;
            transform.rotation = target.rotation;
        }
    }

    /// <summary>
    /// Cinematic positioning runs in FixedUpdate while the other modes use LateUpdate.
    /// </summary>
    void FixedUpdate()
    {
        if (mode == CameraModes.cinematic)
        {
            // Sets our cinematic camera view based on which mode we are currently using
            switch (cinameticMode)
            {
                case 0:
                    transform.position = target.position + Vector3.up * 10f - target.forward * 5f;
                    transform.LookAt(target.position + Vector3.up * 1.2f + target.forward * 5f);
                    break;

                case 1:
                    // Mode: 3rd person view from the right side
                    transform.position = Vector3.Slerp(transform.position, target.position + target.right * 2f + Vector3.up * 2.5f - target.forward, Time.deltaTime * 10f);
                    transform.LookAt(target.position + Vector3.up * 1.2f + target.forward * 5f);
                    break;

                case 2:
                    // Mode: 3rd person view from the left side
                    transform.position = Vector3.Slerp(transform.position, target.position - target.right * 2f + Vector3.up * 2.5f - target.forward, Time.deltaTime * 10f);
                    transform.LookAt(target.position + Vector3.up * 1.2f + target.forward * 5f);
                    break;

                case 3:
                    // Mode: normal 3rd person view
                    transform.position = Vector3.Slerp(transform.position, target.position - target.forward * 3.5f + Vector3.up * 2.5f, Time.deltaTime * 2f);
                    transform.LookAt(target.position + Vector3.up * 1.2f);
                    break;
                case 4:
                    // Mode: front camera view
                    transform.position = target.position + Vector3.up * 1.2f + target.forward * 2f;
                    transform.rotation = target.rotation;
                    break;
            }
        }
    }

    IEnumerator ChangeCinematicMode(float time)
    {
        yield return new WaitForSeconds(time);

        // Randomize our next camera mode
        cinameticMode = Random.Range(0, 5);

        // Call this coroutine again, but with a random delay
        if (mode == CameraModes.cinematic)
            StartCoroutine(ChangeCinematicMode(Random.Range(5f, 7f)));
    }
}
