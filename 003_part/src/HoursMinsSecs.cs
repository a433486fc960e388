/*
 * Splits a duration in seconds into whole hours, minutes and seconds, dropping the fraction, and
 * keeps the raw value in time; e.g. 3725.6 gives hours 1, mins 2 (125.6 / 60 floored) and secs 5.
 */
using System;
using UnityEngine;

[Serializable]
public class HoursMinsSecs
{
	public float time;
	public int hours;
	public int mins;
	public int secs;

	public HoursMinsSecs(){}
	public static HoursMinsSecs CreateFromFloat(float time)
	{
		HoursMinsSecs hoursMinsSecs = new HoursMinsSecs();

		hoursMinsSecs.time = time;
		hoursMinsSecs.hours = Mathf.FloorToInt(time * 1f / 3600f);
		hoursMinsSecs.mins = Mathf.FloorToInt((time - hoursMinsSecs.hours * 3600) * 1f / 60f);
		hoursMinsSecs.secs = (int)(time - hoursMinsSecs.hours * 3600 - hoursMinsSecs.mins * 60);

		return hoursMinsSecs;
	}
}
