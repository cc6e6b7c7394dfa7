/*
 * Extension method that drifts an AudioSource's pitch toward speed/30, clamped to 0.7–1.2. Speed
 * 30 aims at pitch 1.0, and speed 60 aims at 1.2.
 */
using UnityEngine;

public static class CarSoundManipulation
{
	private static bool inverseDone;
    private static float lastInverse;

    private static float topSpeedInverse
    {
        get
        {
            if (!inverseDone)
            {
                lastInverse = 1 / 30f;
            }
            return lastInverse;
        }
    }

    public static void Pitch(this AudioSource src, float currentSpeed)
    {
        float target = currentSpeed * topSpeedInverse;
        target = Mathf.Clamp(target, 0.7f, 1.2f);
        src.pitch = Mathf.Lerp(src.pitch, target, Time.deltaTime);
    }
}
