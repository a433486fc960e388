/*
 * Runs a demo time limit: Awake sets the deadline from secondsAllowed. Each late update then shows
 * the remaining minutes and seconds in its Text. When time runs out, it sends SlayFromDemo to the
 * hero and disables itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class DemoManager : MonoBehaviour {

    public float secondsAllowed;
    public float expireTime;
    public GameObject heroObject;

    private void Awake () {
        expireTime = Time.time + secondsAllowed;
    }

    private void LateUpdate () {
        if (expireTime >= 1f && Time.time >= expireTime) {
            heroObject.SendMessage ("SlayFromDemo");
            GetComponent<DemoManager>().enabled = false;
        } else {
            float secondsLeft = expireTime - Time.time;
            // For 125.7 seconds left, mins is 2 and secs is 5, which is padded and shown as 2:05.
            int mins = Mathf.FloorToInt (secondsLeft/60);
            int secs = Mathf.FloorToInt (secondsLeft - (60 * mins));
            string secsString = secs.ToString ();
            if (secs < 10) {
                secsString = "0" + secs;
            }
            GetComponent<Text> ().text = "DEMO\n<size=16>" + mins + ":" + secsString + "</size>";
        }
    }
}
