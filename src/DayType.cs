/*
 * Enumerates the times of day: day, night and rain, numbered 0 to 2.
 */
using UnityEngine;

public enum DayType{

	DayTime= 0, NightTime, RainTime

}
