/*
 * Fills the opening conversation lines with a greeting chosen by the local hour, plus two lines
 * about the best run when one is recorded.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Scorekeeper : MonoBehaviour
{
    public Conversation conversation;
    
    public void PrepareConversation()
    {
        System.DateTime now = System.DateTime.Now;
        string time = null;
        // Hours 6–11 give morning, 12–17 afternoon, and all others, including 0–5, evening; at
        // 18:30 the line reads "Good evening, sir."
        if(now.Hour >= 6 && now.Hour < 12)
            time = "morning";
        else if(now.Hour >= 12 && now.Hour < 18)
            time = "afternoon";
        else
            time = "evening";
        
        conversation.sentences[0].words = "Good " + time + ", sir.";

        // GetInt returns 0 for a missing key, so with no recorded run the lines at indices 1 and 2
        // keep their existing text.
        int roomIndex = PlayerPrefs.GetInt("highScoreRoomNumber");
        if(roomIndex != 0)
        {
            conversation.sentences[1].words = "On your best run, you reached Room " + roomIndex + ".";
            conversation.sentences[2].words = "I bet you can go even farther.  Keep trying!";
        }
    }
}
