/*
 * Coroutine that yields frames until sec seconds of real time pass, whatever the time scale.
 */
using UnityEngine;
using System.Collections;

public class Wait : MonoBehaviour {
	static public IEnumerator WaitForSecRealtime(float sec){
		float waitTime = Time.realtimeSinceStartup + sec;
		while (Time.realtimeSinceStartup < waitTime){
			yield return null;	
		}
	}
}
