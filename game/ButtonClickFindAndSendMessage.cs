using UnityEngine;

public class ButtonClickFindAndSendMessage : MonoBehaviour {

	/// <summary>
	/// find the name
	/// </summary>
	public string TargetGameObjectName;
	public string TargetEvent;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void OnTouchTap()
	{
		// Searched again on every tap. Find skips inactive objects, so an inactive or absent
		// target gets nothing.
		GameObject target = GameObject.Find(TargetGameObjectName);
		if(target != null)
		{
			target.SendMessage(TargetEvent);
		}
	}

	
}
