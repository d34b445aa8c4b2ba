/*
 * Orbits the camera around a target with multi-touch drags and changes its field of view with
 * pinches. Start checks the references, aims at the target and derives a pixels-to-screen-fraction
 * factor. Each Update slows a stored angular speed, adds the gesture's movement to it, and applies
 * it as yaw about world up plus a pitch kept within minAngle..maxAngle.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class CameraRotate : MonoBehaviour {
	//Variables for setting
	public TouchManager touchManager;
	public Transform target;
	public float minFOV = 20;
	public float maxFOV = 90;
	public float minAngle = 15;
	public float maxAngle = 80;
	public float degreesPerScreen = 180;
	public float FovPerScreen = 50;
	public float maxRotationSpeed = 5;

	//All the stuff used to calculate variables that require calculation
	private float ScreenToGame;
	private float ScreenToGameDistance;

	private Vector2 centerSpeed = Vector2.zero;
	// Use this for initialization
	void Start () {
		// Disabling the component stops Update, which would otherwise dereference the missing
		// touchManager or target.
		if (!touchManager){
			Debug.LogWarning("No TouchManager connected.",gameObject);
			enabled = false;
		}else if (!target){
			Debug.LogWarning("No target set.",gameObject);
			enabled = false;
		}else{
			transform.LookAt(target);
		
			float screenSize = Mathf.Max(Screen.width,Screen.height);
			// Dividing by the larger screen side turns pixels into a fraction: on 1920x1080, a 96
			// px drag becomes 0.05, which becomes 9 degrees with degreesPerScreen 180.
			ScreenToGame = 1/screenSize;
		
			ScreenToGameDistance = Mathf.Sqrt(2*ScreenToGame*ScreenToGame);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Speed falls toward zero by 15*maxRotationSpeed per second and snaps to zero instead of
		// overshooting; with 5 and a 0.02 s frame, each axis loses 1.5 per frame.
		if (Mathf.Abs(centerSpeed.x) <= Time.deltaTime*maxRotationSpeed*15){
			centerSpeed.x = 0;
		} else {
			centerSpeed.x -= Mathf.Sign(centerSpeed.x) * (Time.deltaTime*maxRotationSpeed*15);
		}
		
		if (Mathf.Abs(centerSpeed.y) <= Time.deltaTime*maxRotationSpeed*15){
			centerSpeed.y = 0;
		} else {
			centerSpeed.y -= Mathf.Sign(centerSpeed.y) * (Time.deltaTime*maxRotationSpeed*15);
		}

		if (touchManager.IsMultiTouchGesture()){
			Vector2 deltaCenter = touchManager.DeltaCenter() * ScreenToGame * degreesPerScreen;
			centerSpeed.x = Mathf.Clamp(centerSpeed.x + deltaCenter.x,-maxRotationSpeed,maxRotationSpeed);
			centerSpeed.y = Mathf.Clamp(centerSpeed.y + deltaCenter.y,-maxRotationSpeed,maxRotationSpeed);
		
			GetComponent<Camera>().fieldOfView = GetComponent<Camera>().fieldOfView + (touchManager.DeltaPinch()*ScreenToGameDistance*FovPerScreen);
		
			GetComponent<Camera>().fieldOfView = Mathf.Clamp(GetComponent<Camera>().fieldOfView,minFOV,maxFOV);
		
		}
		// The bounds are the signed angular distances from the current pitch to each limit, so at
		// pitch 40 with limits 15 and 80 the step is held within -40..25.
		float clampedPitch = Mathf.Clamp(centerSpeed.y,Mathf.DeltaAngle(maxAngle,transform.localRotation.eulerAngles.x),Mathf.DeltaAngle(minAngle,transform.localRotation.eulerAngles.x));
		transform.RotateAround(target.position,Vector3.up,centerSpeed.x);
		transform.RotateAround(target.position,-transform.right,clampedPitch);
	}
}
