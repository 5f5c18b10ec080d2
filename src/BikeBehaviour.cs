using UnityEngine;

/// <summary>
/// Drives the raced vehicle from PlayerInput, keeps the race's distance and top speed in
/// PlayerStats, and dies on an obstacle.
/// </summary>
public class BikeBehaviour : MonoBehaviour
{
    public float speed;             // Current speed in metres per second, negative when reversing
    public float maxSpeed = 50;     // Top speed when accelerating
    public float rpm;               // speed / maxSpeed, shown by the HUD needle
    public bool dead;               // Set by a crash or when the checkpoint time runs out
    public Animator animator;       // Reference to our bike animator
    public Transform frontCamera;   // Reference to the point the front camera mode looks from

    private float distance;         // Metres travelled this race

    void Awake()
    {
        GameManager.onGameStartEvent += GameStart;
    }

    void GameStart()
    {
        speed = 0;
        distance = 0;
        dead = false;
        animator.SetBool("dead", false);
    }

    void FixedUpdate()
    {
        if (dead) return;

        // Accelerate up to maxSpeed, brake into a slow reverse, else slowly roll to a stop
        if (PlayerInput.instance.accelerate)
            speed += 10 * Time.deltaTime;
        else if (PlayerInput.instance.brake)
            speed -= 20 * Time.deltaTime;
        else
            speed = Mathf.Lerp(speed, 0, Time.deltaTime * 0.5f);
        speed = Mathf.Clamp(speed, -maxSpeed * 0.2f, maxSpeed);
        rpm = speed / maxSpeed;

        // Turn about the up axis, then move along our forward
        transform.rotation = transform.rotation * Quaternion.Euler(0, PlayerInput.instance.steering * 90 * Time.deltaTime, 0);
        transform.position = transform.position + transform.forward * (speed * Time.deltaTime);

        distance += Mathf.Abs(speed) * Time.deltaTime;
        PlayerStats.instance.score = (int)distance;
        if (speed > PlayerStats.instance.topSpeed)
            PlayerStats.instance.topSpeed = speed;

        animator.SetBool("wheele", PlayerInput.instance.wheele);
    }

    void OnCollisionEnter(Collision collision)
    {
        if (dead || collision.gameObject.tag != "Obstacle") return;

        dead = true;
        animator.SetBool("dead", true);
        GUIController.instance.GameOver();
    }
}
