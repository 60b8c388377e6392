/*
 * Shakes the object it sits on by adding random noise to its local position and rotation around a
 * saved pose, and fades the strength linearly to zero. Play saves the pose if no shake is running,
 * sets the strength (capped at max_power) and can vibrate the device. Update applies the noise
 * each frame and decays the strength. Stop puts the saved pose back; Update also calls it every
 * frame while the game is paused.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    Vector3 originPosition;
    Quaternion originRotation;
    float now_power = 0.0f;

    public bool useRotation = true;
    public bool usePosition = true;

    public float timeVibration = 0.3f;
    public float coeff_rotation_power = 0.5f;
    public float coeff_position_power = 0.5f;
    public float max_power = 0.3f;
    public bool useVibrate = true;

    /// <summary>
    /// This is the decay rate per second, chosen so that a shake at max_power fades out in exactly
    /// timeVibration seconds: 0.3 / 0.3 gives 1 per second, so a 0.2 shake lasts 0.2 s.
    /// </summary>
    float power_smoothing { get { return max_power / timeVibration; } }

    void Awake()
    {
        Camera.SetupCurrent(this.camera);
    }

    void Start () 
	{
        originPosition = transform.localPosition;
        originRotation = transform.localRotation;
    }

    void Update()
    {
        if (PauseManager.IsPaused)
        {
            Stop();
            return;
        }
        if (now_power > 0)
        {
            if (usePosition)
            {
                transform.localPosition = originPosition + Random.insideUnitSphere * now_power * coeff_position_power;
            }
            if (useRotation)
            {
                transform.localRotation = new Quaternion(
                originRotation.x + Random.Range(-now_power * coeff_rotation_power, now_power * coeff_rotation_power),
                originRotation.y + Random.Range(-now_power * coeff_rotation_power, now_power * coeff_rotation_power),
                originRotation.z + Random.Range(-now_power * coeff_rotation_power, now_power * coeff_rotation_power),
                originRotation.w + Random.Range(-now_power * coeff_rotation_power, now_power * coeff_rotation_power));
            }
            // now_power can end slightly negative; once it is spent the saved pose is restored.
            now_power -= power_smoothing * Time.deltaTime;
            if (now_power <= 0)
            {
                Stop();
            }
        }
    }

    [ContextMenu("Play")]
    public void Play(float power = 0.2f)
    {
        // The pose is captured only while no shake is running, so a Play during a shake keeps the
        // first resting pose and never saves a shaken one.
        if(now_power <= 0f)
        {
            originPosition = transform.localPosition;
            originRotation = transform.localRotation;
        }
        now_power = Mathf.Min(max_power, power);

        if (useVibrate)
        {
            Handheld.Vibrate();
        }
    }

    public void Stop()
    {
        transform.localPosition = originPosition;
        transform.localRotation = originRotation;
    }
}
