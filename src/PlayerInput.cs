using UnityEngine;

public class PlayerInput : SingletonBehaviour<PlayerInput>
{

    public float steering;      // Steering float

    public bool accelerate;     // Indicates whether or not we are accelerating
    public bool brake;          // Indicates whether or not we are braking/reversing
    public bool wheele;         // Indicates whether or not we are drifting

    float _min_Y_Accel = 0.05f;
    float lastAcc;
    float accChangeSpeed;
    float accMultiplier;

    /// <summary>
    /// Converts device tilt into a steering value in -1..1.
    /// </summary>
    void FixedUpdate()
    {
        Vector3 rawAccelerationVector = Input.acceleration;
        // Acceleration is landscape and by default the X axis is "forward to backward".
        // Swap axes so that the Y axix is "forward to backward" and the X axis is "left to right", respectively.
        float buffer = rawAccelerationVector.x;
        rawAccelerationVector.x = -rawAccelerationVector.y;
        rawAccelerationVector.y = buffer;


        // Tilt within plus or minus 0.05 is a dead zone; beyond it steering is the signed square,
        // so small tilts steer gently.
        if (rawAccelerationVector.y < -_min_Y_Accel)
        {
            // Use negative when on the right handside of the device.
            steering = (-rawAccelerationVector.y * rawAccelerationVector.y);
        }
        else
        {
            if (rawAccelerationVector.y > _min_Y_Accel)
            {
                // Use positive on left handside of the device.
                steering = (rawAccelerationVector.y * rawAccelerationVector.y);
            }
            else
            {
                // Also returns zero when device is upright.
                steering = 0;
            }
        }

        // Tracked tilt rate feeding accMultiplier, which the steering result does not use.
        accChangeSpeed = Mathf.Abs(rawAccelerationVector.y - lastAcc) / Time.deltaTime;

        lastAcc = rawAccelerationVector.y;
        accMultiplier = Mathf.Lerp(accChangeSpeed, 0, Time.deltaTime * 15) + 1;

        // Multiply the steering float by 20 to be able to utilize the full range of our bike turning
        steering = Mathf.Clamp((20 * steering), -1F, 1F);

    }
}
