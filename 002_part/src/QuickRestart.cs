using UnityEngine;

/// <summary>
/// Sits on the QUICK_RESTART object that survives the scene load; the new run kills this many
/// kittens from the basket and gives the heroes the matching max health.
/// </summary>
public class QuickRestart : MonoBehaviour
{
	public int kittensToKill;
}
