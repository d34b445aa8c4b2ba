using UnityEngine;

/// <summary>
/// Shows its message object sliding down from above into place, and hides it again after showTime.
/// </summary>
public class MessageControl : MonoBehaviour
{
	public static MessageControl Instance;

	public GameObject messageObject;
	public float slideHeight = 2;
	public float slideTime = 0.3f;
	public float showTime = 1.5f;

	private Vector3 shownPosition;
	private float shownAt;

	void Awake ()
	{
		Instance = this;
		shownPosition = messageObject.transform.localPosition;
	}

	public virtual void ShowMessage()
	{
		shownAt = Time.time;
		messageObject.SetActive(true);
		Update();
	}

	void Update ()
	{
		if (!messageObject.activeSelf)
			return;
		float shownFor = Time.time - shownAt;
		messageObject.transform.localPosition = shownPosition + Vector3.up * slideHeight * (1 - Mathf.Clamp01(shownFor / slideTime));
		if (shownFor >= showTime)
			messageObject.SetActive(false);
	}
}
