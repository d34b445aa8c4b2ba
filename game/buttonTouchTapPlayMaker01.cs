/*
 * Passes a touch tap to the target object's PlayMaker state machine as targetEvent; taps are
 * ignored when no target is set.
 */
using UnityEngine;

public class buttonTouchTapPlayMaker01 : MonoBehaviour {
	
	// send play maker event on touch
	public GameObject targetGameObject;
	public string targetEvent;
	
	void Start () {

	}
	void Update () {

	}
	void OnTouchTap()
	{
		if(targetGameObject != null )
		{	
			PlayMakerFSM scriptFsm = targetGameObject.GetComponent<PlayMakerFSM>();
			scriptFsm.Fsm.Event(targetEvent);
		}
	}
}
