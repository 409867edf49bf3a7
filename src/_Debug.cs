/*
 * Wraps Unity's Debug logging so each call prints only while EnableLogs is true. EnableLogs starts
 * false, so nothing is logged unless some code sets it.
 */
using UnityEngine;


public static class _Debug
{
	public static bool EnableLogs=false;
	public static void LogInfo(string message){
		if (EnableLogs) {
			Debug.Log (message);
		}
	}
	public static void LogWarning(string message){
		if (EnableLogs) {
			Debug.LogWarning (message);
		}		
	}
	public static void LogError(string message){
		if (EnableLogs) {
			Debug.LogError (message);
		}		
	}

}
