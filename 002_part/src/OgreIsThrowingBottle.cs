/*
 * Runs one throw as a two-step arm swing, started whenever Ogre.BeginThrowing enables it. Wind-up
 * rotates the right arm to 212° over 0.5 × attackSpeed s. Release swings it to 102° over 0.3 ×
 * attackSpeed s, and LetGo launches the bottle halfway through the release. When the release ends
 * it spawns a new bottle, re-enables OgreIsHoldingBottle and disables itself. OnDisable cancels a
 * pending LetGo.
 */
using UnityEngine;

public class OgreIsThrowingBottle : MonoBehaviour 
{
    public OgreThrowingState state;
    public Quaternion startQ;
    public Quaternion endQ;
    public SmoothStepHelper ssh;
    public Ogre ogre;

    public void Awake()
    {
        ogre = GetComponent<Ogre>();
    }

    public void OnEnable()
    {
        WindUp();
    }

    public void WindUp()
    {
        state = OgreThrowingState.WindingUp;
        ssh = SmoothStepHelper.CreateWithDuration(0.5f * ogre.attackSpeed);
        // Gets the target rotation by briefly setting the euler z, reading the quaternion back and
        // restoring the start, so Lerp turns the arm the short way between two quaternions.
        startQ = ogre.rightArm.transform.localRotation;
        var eulerAngles = ogre.rightArm.transform.localEulerAngles;
        eulerAngles.z = 212.0f;
        ogre.rightArm.transform.localEulerAngles = eulerAngles;
        endQ = ogre.rightArm.transform.localRotation;
        ogre.rightArm.transform.localRotation = startQ;
    }

    public void Update()
    {
        float value = Mathf.SmoothStep(0.0f, 1.0f, ssh.GetPercentage());
        // Both phases share this interpolation; only the quaternions and ssh differ.
        GetComponent<Ogre>().rightArm.transform.localRotation = Quaternion.Lerp(startQ, endQ, value);

        switch (state)
        {
            case OgreThrowingState.WindingUp:
                if (Time.time >= ssh.endTime)
                {
                    Release();
                }
                break;
            case OgreThrowingState.Releasing:
                if (Time.time >= ssh.endTime)
                {
                    GetComponent<Ogre>().SpawnBottle();
                    GetComponent<OgreIsHoldingBottle>().enabled = true;
                    GetComponent<OgreIsThrowingBottle>().enabled = false;
                }
                break;
        }
    }

    public void Release()
    {
        state = OgreThrowingState.Releasing;
        ssh = SmoothStepHelper.CreateWithDuration(0.3f * ogre.attackSpeed);
        startQ = ogre.rightArm.transform.localRotation;
        var eulerAngles = ogre.rightArm.transform.localEulerAngles;
        eulerAngles.z = 102.0f;
        ogre.rightArm.transform.localEulerAngles = eulerAngles;
        endQ = ogre.rightArm.transform.localRotation;
        ogre.rightArm.transform.localRotation = startQ;
        Invoke("LetGo", 0.15f * ogre.attackSpeed);
    }
    
    public void LetGo()
    {
        // Clears the ogre's hand before launching, so the SpawnBottle call at the end of the
        // release creates a fresh bottle.
        OgreBottle bottle = ogre.bottle;
        ogre.bottle = null;

        if (bottle != null && bottle.gameObject != null)
        {
            bottle.hero = ogre.hero;
            ogre.hero.levelCreator.AddToCurrentLevel(bottle.gameObject);
            // Zero z scale; 0.2 on x and y sets the flying size.
            bottle.transform.localScale = new Vector3(0.2f, 0.2f, 0.0f);
            bottle.hasBeenThrown = true;
            ogre.lastBottleThrown = bottle;
            bottle.GetComponent<CircleCollider2D>().enabled = true;
            // Throws toward the ogre's facing: a negative x scale (facing left) gives −250,
            // otherwise 250, always with 125 upward.
            float forceX = (transform.localScale.x >= 0 ? 250 : -250);
            bottle.GetComponent<Rigidbody2D>().AddForce(new Vector2(forceX, 125.0f));
            bottle.GetComponent<Rigidbody2D>().inertia = 0.02f;
            // Starts the cooldown Ogre checks against throwDelay × attackSpeed.
            ogre.timeLastBottleThrown = Time.time;
            ogre.bottleThrowSound.pitch = Random.Range(0.85f, 1.15f);
            ogre.hero.ui.vm.PlaySoundEffect(ogre.bottleThrowSound);
            bottle.GetComponent<CircleCollider2D>().enabled = true;
        }
    }

    public void OnDisable()
    {
        CancelInvoke();
    }
}
