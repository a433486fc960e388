/*
 * Jitters this object's local x and y around zero for half a second after Shake, with the jitter
 * range easing from 0.2 down to 0.
 */
using System;
using UnityEngine;

public class LocalCoopSetupCameraShaker : MonoBehaviour
{
    public SmoothStepHelper ssh;

    public LocalCoopSetupCameraShaker()
    {
    }

    public void Shake()
    {
        ssh = SmoothStepHelper.CreateWithDuration(0.5f);
        enabled = true;
    }

    void Update()
    {
        float amount = Mathf.SmoothStep(0.2f, 0f, ssh.GetPercentage());
        // The x range is doubled, so at the start x spans -0.4 to 0.4 while y spans -0.2 to 0.2.
        float x = UnityEngine.Random.Range(-(amount), amount) * 2f;
        float y = UnityEngine.Random.Range(-(amount), amount);
        Vector3 newPosition = transform.localPosition;
        newPosition.x = x;
        newPosition.y = y;
        transform.localPosition = newPosition;

        if (ssh.IsDone())
        {
            enabled = false;
        }
    }
}
