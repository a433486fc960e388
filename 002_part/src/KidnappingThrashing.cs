/*
 * Swings a pair of arm transforms back and forth between two fixed angles every 0.3 s and, from
 * 0.7 s after Init, jitters the object's own z rotation. Init captures both poses as quaternions,
 * swaps them once and enables the component; LateUpdate blends between them and swaps again each
 * time the helper finishes.
 */
using UnityEngine;

public class KidnappingThrashing : MonoBehaviour
{
    public Transform leftArm;
    public Transform rightArm;
    public Quaternion leftArmQA;
    public Quaternion leftArmQB;
    public Quaternion rightArmQA;
    public Quaternion rightArmQB;
    public SmoothStepHelper ssh;

    public void Init()
    {
        leftArm.localEulerAngles = new Vector3(0f, 0f, 87.10999f);
        leftArmQA = leftArm.localRotation;
        Vector3 currentEA = leftArm.localEulerAngles;
        currentEA.z = 164.33f;
        leftArm.localEulerAngles = currentEA;
        leftArmQB = leftArm.localRotation;

        rightArm.localEulerAngles = new Vector3(0f, 0f, 206.32f);
        rightArmQA = rightArm.localRotation;
        currentEA = rightArm.localEulerAngles;
        currentEA.z = 88.19999f;
        rightArm.localEulerAngles = currentEA;
        rightArmQB = rightArm.localRotation;

        // After the captures the arms sit at the second angles, so swapping makes the first swing
        // start from where they are, with no jump.
        SwitchDirections();

        GetComponent<KidnappingThrashing>().enabled = true;
        // 0.7 s matches the snatch blend, and the 95.28 to 97.28 range in Wriggle brackets the
        // 96.28 degrees that blend ends on; each Wriggle schedules the next 0.1 s later.
        Invoke("Wriggle", 0.7f);
    }
    public void Wriggle()
    {
        Vector3 newEulerAngles = transform.localEulerAngles;
        newEulerAngles.z = UnityEngine.Random.Range(95.28f, 97.28f);
        transform.localEulerAngles = newEulerAngles;
        Invoke("Wriggle", 0.1f);
    }
    public void SwitchDirections()
    {
        Quaternion tempQ1 = Quaternion.identity;
        Quaternion tempQ2 = Quaternion.identity;

        tempQ1 = leftArmQB;
        tempQ2 = leftArmQA;
        leftArmQA = tempQ1;
        leftArmQB = tempQ2;
        tempQ1 = rightArmQB;
        tempQ2 = rightArmQA;
        rightArmQA = tempQ1;
        rightArmQB = tempQ2;

        ssh = SmoothStepHelper.CreateWithDuration(0.3f);
    }
    /// <summary>
    /// Running in LateUpdate means these arm rotations are written after every Update in the frame.
    /// </summary>
    public void LateUpdate()
    {
        float percentage = ssh.GetPercentage();
        float toSet = Mathf.SmoothStep(0f, 1f, percentage);
        leftArm.localRotation = Quaternion.Lerp(leftArmQA, leftArmQB, toSet);
        rightArm.localRotation = Quaternion.Lerp(rightArmQA, rightArmQB, toSet);

        if (ssh.IsDone())
        {
            SwitchDirections();
        }
    }
}
