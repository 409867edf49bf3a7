/*
 * Defines the GA_DEBUG symbol for this file and declares analytics enums; most start at 1, while
 * both platform enums include a zero value.
 */
#define GA_DEBUG

using UnityEngine;

namespace GameAnalyticsSDK
{
	public enum GAGender
	{
		Male=1,
		Female=2		
	}

	public enum GAResourceFlowType
	{
		Source = 1,
		Sink = 2
	}
		
	public enum GAProgressionStatus
	{
		Start = 1,
		Complete = 2,
 		Fail = 3
	}

	public enum GAErrorSeverity
	{
		Debug = 1,
		Info = 2,
		Warning = 3,
		Error = 4,
		Critical = 5
	}

	public enum GAPlatform
	{
		None = 0,
		iOS = 1,
		Android = 2
	} 
	public enum GAPlatformSignUp {
		iOS=0,
		Android,
	}
}
