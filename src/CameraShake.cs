using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    private Vector3 originPosition;
    public float shake_intensity;//程度  
    private float NowShakeIntensity;
    public float shake_decay;//衰减系数
    private Task shakeTask;
  
    /// <summary>
    /// Waits one frame before each step. The intensity is clamped at 0, so the last step puts the
    /// camera back on originPosition. Example: intensity 1 with decay 2 lasts 0.5 s.
    /// </summary>
    private IEnumerator ShakeCamera()
    {
        while (NowShakeIntensity > 0)
        {
            yield return null;
            NowShakeIntensity -= shake_decay * Time.deltaTime;
            NowShakeIntensity = NowShakeIntensity > 0 ? NowShakeIntensity : 0;
            Vector3 shakePosition = originPosition + UnityEngine.Random.insideUnitSphere * NowShakeIntensity;
            // Only X and Y shake; Z stays at its current value.
            transform.position = new Vector3(shakePosition.x, shakePosition.y, transform.position.z);//只震动XY
        }                      
    }
    public void Shake()
    {
        // A shake still running is stopped first, so the rest position is captured with the
        // camera back on its origin.
        StopShake();
        originPosition = transform.position;
        NowShakeIntensity = shake_intensity;
        shakeTask = new Task(ShakeCamera(), Task.Type.Local, true);
    }
    public void StopShake()
    {
        // Only a shake still running is stopped, and the camera is put back on its origin.
        if (shakeTask != null && NowShakeIntensity > 0)
        {
            shakeTask.Stop();
            NowShakeIntensity = 0;
            transform.position = new Vector3(originPosition.x, originPosition.y, transform.position.z);
        }
    }
}
