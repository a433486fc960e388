/*
 * Keeps a list of recently added input-action entries and, each frame, drops every entry more than
 * 0.1 seconds old.
 */
using UnityEngine;
using System.Collections.Generic;

public class HeroInputRateLimiter : MonoBehaviour
{
	public List<HeroInputRateLimiterEntry> entries = new List<HeroInputRateLimiterEntry>();

	public void Update ()
	{
		var foundAnything = true;
		
		// Each pass removes at most one matching entry, because the list can't be changed inside
		// foreach; passes repeat until one finds nothing.
		while (foundAnything)
		{
			foundAnything = false;

			HeroInputRateLimiterEntry entryToRemove = null;
			
			foreach (var entry in entries)
			{
				// This matches entries older than 0.1 seconds, so expired entries are removed and
				// fresh ones stay in the list.
				if (entry.timeAdded + 0.1f < Time.time)
				{
					entryToRemove = entry;
					foundAnything = true;
				}
			}
			
			if (entryToRemove != null)
			{
				entries.Remove(entryToRemove);
			}
		}
	}
}

[System.Serializable]
public class HeroInputRateLimiterEntry
{
	public float timeAdded;
	public MimAction mimAction;

	/// <summary>
	/// Ignores the instance it is called on and returns a new entry stamped with the current
	/// Time.time.
	/// </summary>
	public HeroInputRateLimiterEntry CreateEntry (MimAction newMimAction)
	{
		var entry = new HeroInputRateLimiterEntry();
		entry.timeAdded = Time.time;
		entry.mimAction = newMimAction;

		return entry;
	}
}
