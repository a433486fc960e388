using UnityEngine;

/// <summary>
/// Sits on a speaker's child named "TalkingPoint". Enabled while the speaker is talking; the voice
/// blips play through vocalSource.
/// </summary>
public class TalkingPoint : MonoBehaviour
{
	public AudioSource vocalSource;
}
