using UnityEngine;

public class ButtonClickSendMessage : MonoBehaviour {

	/// <summary>
	/// no need to find by Name
	/// attach drag the game object and fill it
	/// </summary>
	public GameObject TargetGameObject;
	public string TargetEvent;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnTouchTap()
	{
		if(TargetGameObject != null)
		{
			// By default SendMessage logs an error when no component on the target handles
			// TargetEvent.
			TargetGameObject.SendMessage(TargetEvent);
		}
	}

	
}
