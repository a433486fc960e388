/*
 * Eases Lady T over 0.7 s from the pose she has when grabbed to a fixed pose lying on the Leaper,
 * blending her local position, rotation, scale and both arm rotations with one smoothstep value.
 * Init must run once after cutsceneController is set; it records both ends and enables the
 * component. Update then drives the blend until the helper reports done, when it starts her tears
 * and switches itself off.
 */
using UnityEngine;

public class KidnappingSnatching : MonoBehaviour
{
    public Kidnapping cutsceneController;
    public NPC ladyT;
    public SmoothStepHelper ssh;
    public Vector3 ladyTOrigLocalPosition;
    public Vector3 ladyTEndLocalPosition;
    public Quaternion ladyTOrigLocalQ;
    public Quaternion ladyTEndLocalQ;
    public Vector3 ladyTOrigLocalScale;
    public Vector3 ladyTEndLocalScale;
    public Transform ladyTLeftArm;
    public Transform ladyTRightArm;
    public Quaternion ladyTLeftArmOrigLocalQ;
    public Quaternion ladyTRightArmOrigLocalQ;
    public Quaternion ladyTLeftArmEndLocalQ;
    public Quaternion ladyTRightArmEndLocalQ;

    public void Init()
    {
        ladyT = cutsceneController.ladyT;
        ladyTOrigLocalPosition = ladyT.transform.localPosition;
        ladyTEndLocalPosition = new Vector3(-0.2589474f, 0.4400871f, 0f);
        ladyTOrigLocalQ = ladyT.transform.localRotation;
        // End rotations are captured by writing Euler angles and reading back the quaternion; the
        // end pose left on the transform is overwritten by the Update call at the end of Init.
        ladyT.transform.localEulerAngles = new Vector3(0, 0, 96.28f);
        ladyTEndLocalQ = ladyT.transform.localRotation;
        ladyTOrigLocalScale = ladyT.transform.localScale;
        // From a start scale of (1,1,1), x passes through 0 at the midpoint, since Lerp(1, -1,
        // 0.5) = 0, so she flips through a flattened frame.
        ladyTEndLocalScale = new Vector3(-1, 1, 1);       
        ladyTLeftArm = ladyT.transform.Find("Shoulders/LeftArm");
        ladyTRightArm = ladyT.transform.Find("Shoulders/RightArm");       
        ladyTLeftArmOrigLocalQ = ladyTLeftArm.localRotation;
        ladyTRightArmOrigLocalQ = ladyTRightArm.localRotation;

        ladyTLeftArm.localEulerAngles = new Vector3(0, 0, 144.1152f);
        ladyTLeftArmEndLocalQ = ladyTLeftArm.localRotation;
        ladyTRightArm.localEulerAngles = new Vector3(0, 0, 100.0087f);
        ladyTRightArmEndLocalQ = ladyTRightArm.localRotation;

        // Collider off so she no longer collides while being carried.
        ladyT.GetComponent<BoxCollider2D>().enabled = false;

        ssh = SmoothStepHelper.CreateWithDuration(0.7f);
        GetComponent<KidnappingSnatching>().enabled = true;
        Update();
    }
    public void Update()
    {
        float percentage = ssh.GetPercentage();
        // Smoothstep eases both ends: percentage 0.25 gives 0.15625, and 0.5 gives 0.5.
        float toSet = Mathf.SmoothStep(0f, 1f, percentage);
        ladyT.transform.localPosition = Vector3.Lerp(ladyTOrigLocalPosition, ladyTEndLocalPosition, toSet);
        ladyT.transform.localRotation = Quaternion.Lerp(ladyTOrigLocalQ, ladyTEndLocalQ, toSet);
        ladyT.transform.localScale = Vector3.Lerp(ladyTOrigLocalScale, ladyTEndLocalScale, toSet);

        ladyTLeftArm.localRotation = Quaternion.Lerp(ladyTLeftArmOrigLocalQ, ladyTLeftArmEndLocalQ, toSet);
        ladyTRightArm.localRotation = Quaternion.Lerp(ladyTRightArmOrigLocalQ, ladyTRightArmEndLocalQ, toSet);

        if (ssh.IsDone())
        {
            QuestGiver qg = ladyT.GetComponent<QuestGiver>();
            qg.kidnappingTearsLeftEye.enableEmission = true;
            qg.kidnappingTearsRightEye.enableEmission = true;
            GetComponent<KidnappingSnatching>().enabled = false;
        }
    }
}
