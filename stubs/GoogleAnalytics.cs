// Stand-in for the analytics service the game scene reports to: it prints the event it is sent.
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour
{
	void SendEventLevelStarted(string levelName)
	{
		Debug.Log("analytics: level started " + levelName);
	}
}
