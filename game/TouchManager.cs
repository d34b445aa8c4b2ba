using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

// Content of TouchInfo is relevant if manager is sent to a GameObject
[Serializable]
public struct TouchInfo
{
	/// <summary>
	/// Snapshot of one touch that is sent as the argument of every touch message. manager lets
	/// receivers query gesture state.
	/// </summary>
	public int          fingerId;
	public TouchPhase   phase;
	public Vector2      position;
	public Vector2      deltaPosition;
	public int          tapCount;
	
	public TouchManager manager;
	
	public TouchInfo (Touch touch, TouchManager man)
	{
		fingerId    = touch.fingerId;
		phase       = touch.phase;
		position    = touch.position;
		tapCount    = touch.tapCount;
		
		deltaPosition = touch.deltaPosition;
		
		manager     = man;
	}
}

// This class stores the state of a touch - it is allocated by the TouchManager
// when touching on an object for the first time.
[Serializable]
public class TouchTracker
{	
	/// <summary>
	/// One tracker per finger id. It lives from the first sighting of the finger until the finger
	/// is no longer reported.
	/// </summary>
	private TouchInfo firstTouch;		// Information of the original touch
	private Collider  firstTouched;		// First object touched
	private Collider  lastTouched;
	
	private float     pressBeginTime;	// Support for long press
	private Vector2   sumMoved = Vector2.zero;
	
	public  TouchInfo touch;			// Last update on touch info
	private bool      touchAsButton = true;
	
	private bool      trackLongPress = true;
	
	private TouchManager manager;
	public  bool      isDirty;			// Used by TouchManager to remove dirty trackers
	
	// Called by TouchManager
	public TouchTracker(TouchInfo touch, TouchManager man)
	{
		// Timing starts before the first Update, so long-press time counts from tracker creation.
		manager = man;
		
		firstTouch = touch;
		pressBeginTime = Time.realtimeSinceStartup;
		
		Update(touch);
	}
	
	// Read-only property of fingerId
	public virtual int fingerId()			{ 	return(touch.fingerId);	}
	
	/**
		RaycastLastTouch tries to find the collider below the current touch position.
		
		It uses the camera attached to the TouchManager.
	*/
	
	public virtual Collider RaycastLastTouch()
	{
		RaycastHit hit;
		// Casts through manager.inputCamera. The result is null when no collider is under the
		// touch.
		return Physics.Raycast(manager.inputCamera.ScreenPointToRay(touch.position), out hit) ? hit.collider : null;
	}
	
	/**
		Called by TouchManager when an update on a touch is detected.
		Update may send messages to the correct game object.
	*/
	
	public virtual void Update(TouchInfo newTouch)
	{
		touch = newTouch;
		isDirty = true;
		
		// Evaluate settings of manager
		trackLongPress  = trackLongPress && manager.registerLongPress;
		touchAsButton   = manager.registerTaps && touchAsButton;
		
		Collider lastTouchedNow = RaycastLastTouch();
		
		// Try to discover gestures
		if (touch.phase == TouchPhase.Began)
		{
			// A touch that begins over empty space leaves firstTouched null. It never produces
			// drag, long-press or tap messages.
			if (lastTouchedNow)
			{
				firstTouched = lastTouched = lastTouchedNow;
				touchAsButton = true;
				

				lastTouchedNow.SendMessage("OnTouchDown", touch, SendMessageOptions.DontRequireReceiver);
			}
		}
		else if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
		{

			// Just send message - we handled tap on Began as we only support one Ended per Began
			if (lastTouchedNow)
			{
				lastTouchedNow.SendMessage("OnTouchUp", touch, SendMessageOptions.DontRequireReceiver);
				
				// A tap needs the finger to rise over the collider it went down on, without having
				// moved past pressMaxMove or left that collider.
				if (lastTouchedNow == firstTouched && touchAsButton)		// if original went down over this object and all states ok
				{
					if (touch.tapCount > 1)
						lastTouchedNow.SendMessage("OnTouchDoubleTap", touch, SendMessageOptions.DontRequireReceiver);
					else
						lastTouchedNow.SendMessage("OnTouchTap", touch, SendMessageOptions.DontRequireReceiver);
				}
			}		
		}
		else if (touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary)
		{
		
			if (trackLongPress || touchAsButton)
			{
				sumMoved += touch.deltaPosition;
				// Uses the net sum of deltas, compared squared. With pressMaxMove 10, moving 6 px
				// right and back counts as 0, while a net 11 px cancels.
				if (sumMoved.sqrMagnitude > manager.pressMaxMove * manager.pressMaxMove)
				{
					trackLongPress = false;
					touchAsButton  = false;
				}
			}

			// Just send messages
			if (lastTouchedNow)
			{
				lastTouchedNow.SendMessage("OnTouchOver", touch, SendMessageOptions.DontRequireReceiver);
				if (lastTouchedNow == firstTouched)
				{
					lastTouchedNow.SendMessage("OnTouchDrag", touch, SendMessageOptions.DontRequireReceiver);
					// Fires once, then the flag blocks repeats. touchAsButton is not cleared, so
					// the release after a long press still sends OnTouchTap.
					if (trackLongPress && Time.realtimeSinceStartup - pressBeginTime > manager.longPressTime)
					{
						trackLongPress = false;
						lastTouchedNow.SendMessage("OnTouchLongPress", touch, SendMessageOptions.DontRequireReceiver);
					}	
				}
			}
			// Leaving the first collider even for one frame disables the tap for the rest of the
			// touch.
			if (lastTouchedNow != firstTouched)
			{
				touchAsButton = false;
			}
		}			
		

		// Test what happened to the finger compared to last time
		if (lastTouched && lastTouched != lastTouchedNow)
		{
			lastTouched.SendMessage("OnTouchLeave", touch, SendMessageOptions.DontRequireReceiver);
		}
		lastTouched = lastTouchedNow;
	}
	
	/// <summary>
	/// Called when the finger stops being reported without Ended or Canceled. It sends Up and Tap
	/// from the last known data. If Ended was already handled, nothing is sent twice.
	/// </summary>
	public virtual void End()
	{
		if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled)
		{
			Collider endTouch = RaycastLastTouch();
			if (endTouch)
			{
				endTouch.SendMessage("OnTouchUp", touch, SendMessageOptions.DontRequireReceiver);
				if (endTouch == firstTouched && touchAsButton)		// if original went down over this object and all states ok
				{
					if (touch.tapCount > 1)
						endTouch.SendMessage("OnTouchDoubleTap", touch, SendMessageOptions.DontRequireReceiver);
					else
						endTouch.SendMessage("OnTouchTap", touch, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}
}

[Serializable]
public class TouchManager : MonoBehaviour
{
	// Declare statics first
	[NonSerialized]
	static int instance_counter	= 0;

	// Main data structure of TouchManager
	private Dictionary<int, TouchTracker> fingerIdMapping;
	
	private Vector2 lastMousePos;		// Kind of hacky two-finger navigation
	private int     id;
	
	// Properties

	public Camera inputCamera;				// If this is 0, main camera is used
	public bool   registerTaps = true;
	public bool   registerLongPress = true;
	public float  longPressTime = 0.5f;		// Min. time at last position to trigger OnTouchLongPress
	public float  pressMaxMove = 10;		// Max. number of pixels associated with moves until cancel
	
	// ..for GUI overlay
	
	public bool    handleMouseAsTouch = true;	// Editor only
	public Texture thumbTexture;
	public Texture thumbPressedTexture;
	
	// Mouse multi-touch
	private Vector3 multiTouchCenter; 	// Acts as barycenter
	private bool    isMultiTouch;

	private bool    isGesture;
	
	private Vector2 gestureCenter;	// Gesture center & values
	private float   deltaPinch;
	private float   deltaTwist;	
	private Vector2 deltaGestureCenter;
	
	
	/*
		Evaluate current state of TouchManager instance.
		
		Assuming scale on x and y is the same.
	*/
	
	public virtual bool IsMultiTouchGesture()
	{
		return this.isGesture;
	}
	
	public virtual Vector2 GestureCenter()
	{
		return this.gestureCenter;
	}
	
	public virtual float DeltaPinch()
	{
		return this.deltaPinch;
	}
	
	public virtual float DeltaTwist()
	{
		return this.deltaTwist;
	}
	
	public virtual Vector2 DeltaCenter()
	{
		return this.deltaGestureCenter;
	}
	
	public virtual void DetectGestures()
	{
		// Needs exactly two tracked fingers. The mouse counts as -1 and the simulated finger as
		// -2. Three fingers give no gesture.
		isGesture = fingerIdMapping.Count == 2;
		if (isGesture)
		{
		
			// Dictionary order is unspecified, but swapping the touches negates both delta and
			// delta2, which leaves pinch and twist unchanged.
			IEnumerator enumerator = fingerIdMapping.Values.GetEnumerator();
			enumerator.MoveNext();		TouchInfo touch0 = (enumerator.Current as TouchTracker).touch;
			enumerator.MoveNext();		TouchInfo touch1 = (enumerator.Current as TouchTracker).touch;
			
			gestureCenter = 0.5f*(touch0.position + touch1.position);
			deltaGestureCenter = 0.5f*(touch0.deltaPosition + touch1.deltaPosition);
			
			Vector2 delta  = touch0.position - touch1.position;
			// delta2 is last frame's separation. Example: now (0,0) and (100,0) with deltas
			// (-10,0) and (10,0). Then delta2 = (-80,0), and the pinch is 100 - 80 = 20, positive
			// when spreading.
			Vector2 delta2 = delta - (touch0.deltaPosition - touch1.deltaPosition);
			
			// Coincident fingers give zero instead of an angle against a near-zero vector.
			deltaPinch = delta.magnitude > 0.01f ? delta.magnitude - delta2.magnitude 				: 0;
			// Twist is in degrees. It is positive when the separation turned counter-clockwise in
			// screen space, where y points up.
			deltaTwist = delta.magnitude > 0.01f ? Vector2.Angle(delta2, delta) * Mathf.Sign(Vector3.Cross(delta2, delta).z)		: 0; 
		}
	}
	
	public virtual void OnGUI()
	{
		if (handleMouseAsTouch && thumbTexture && thumbPressedTexture)
		{
			TouchTracker currentTouch;
			fingerIdMapping.TryGetValue(-1, out currentTouch);			
			bool pressed = currentTouch != null;

			// Test at all to be able to distinguish touch & mouse
			GUI.DrawTexture(new Rect(Input.mousePosition.x - 16, Screen.height - Input.mousePosition.y - 16, 32, 32),  pressed ? thumbPressedTexture : thumbTexture);	
			if (isMultiTouch)
				GUI.DrawTexture(new Rect(SecondTouch().x - 16, Screen.height - SecondTouch().y - 16, 32, 32),  pressed ? thumbPressedTexture : thumbTexture);	
		}
	}
	
	// Inform on second touch position
	public virtual Vector3 SecondTouch()
	{
		// Mirrors the mouse through multiTouchCenter. Example: centre (100,100) and mouse
		// (130,120) give (70,80).
		return 2*multiTouchCenter - Input.mousePosition;
	}
	
	public virtual int ID()
	{
		return id;
	}
	
	////////////////////
	// MonoBehaviour
	
	public virtual void Awake()
	{
		// The counter only grows, so ids are 1-based in Awake order across all instances.
		instance_counter++;
		id = instance_counter;
		
	}
	
	public virtual void Start()
	{
		// Take the main camera, if there is no input camera
		if (inputCamera == null)
			inputCamera = Camera.main;
		
		if (Application.isEditor)
			handleMouseAsTouch = true;
		
		lastMousePos = Input.mousePosition;
		
		fingerIdMapping = new Dictionary<int, TouchTracker>();
	}	

	public virtual void Update()
	{		
		// The flag is cleared first, and only trackers updated this frame set it again.
		// HandleTouches ends those left false.
		foreach (KeyValuePair<int, TouchTracker> tracker in fingerIdMapping)
		{
			tracker.Value.isDirty = false;
		}
		if (handleMouseAsTouch)
		{
			// Must run before HandleMouseInput so this frame's Ctrl state decides whether finger
			// -2 is fed.
			MouseMultiTouch();
			HandleMouseInput();
		}
		HandleTouches();
		DetectGestures();
	}
	
	private void HandleMouseInput()
	{
		TouchTracker currentTouch;				// Current touch info
		TouchInfo    touch = new TouchInfo();
		touch.manager = this;
		// Negative ids keep the mouse (-1) and the simulated second finger (-2) apart from device
		// finger ids.
		touch.fingerId = -1;
		touch.position = Input.mousePosition;
		
		if (Input.GetMouseButtonDown(0))
		{
			// For whatever reason, phase is not supported early enough to work here
			touch.phase = TouchPhase.Began;
			touch.deltaPosition = Vector3.zero;
			BeginTracking(touch);
			if (isMultiTouch)
			{
				touch.fingerId = -2;
				touch.position = SecondTouch();
				BeginTracking(touch);
			}
		}
		else if (Input.GetMouseButtonUp(0))
		{
			touch.phase = TouchPhase.Ended;
			touch.position = Input.mousePosition;
			touch.deltaPosition = Input.mousePosition - (Vector3)lastMousePos; // more correctly you would need a Update that detects changes in deltaPosition
			// The Ended tracker stays mapped until the next frame. HandleTouches then finds it not
			// updated and ends it, and End sends nothing. A press that began before this manager
			// started (in the scene before a load) has no tracker and is ignored.
			if (fingerIdMapping.TryGetValue(-1, out currentTouch))
				currentTouch.Update(touch);
			if (isMultiTouch)
			{
				touch.fingerId = -2;
				touch.position = SecondTouch();
				
				// Without LeftAlt the second point moves opposite to the mouse, which gives a
				// pinch or twist. With LeftAlt it moves in parallel, which gives a pan.
				if (!Input.GetKey(KeyCode.LeftAlt))
					touch.deltaPosition *= -1; // again, not really correct, but I refrain from creating another set of Vector2
				
				fingerIdMapping.TryGetValue(-2, out currentTouch);
				if (currentTouch != null)
					fingerIdMapping[-2].Update(touch);
				else
				{
					// A second finger added mid-drag starts with zero delta. Its phase is not
					// Began, so it gets no OnTouchDown and cannot tap.
					touch.deltaPosition = Vector3.zero;
					BeginTracking(touch);
				}
			}
		}
		else if (Input.GetMouseButton(0))
		{
			touch.phase = TouchPhase.Moved;
			touch.position = Input.mousePosition;
			touch.deltaPosition = Input.mousePosition - (Vector3)lastMousePos; // more correctly you would need a Update that detects changes in deltaPosition
			if (fingerIdMapping.TryGetValue(-1, out currentTouch))
				currentTouch.Update(touch);
			if (isMultiTouch)
			{
				touch.fingerId = -2;
				touch.position = SecondTouch();

				if (!Input.GetKey(KeyCode.LeftAlt))
					touch.deltaPosition *= -1; // again, not really correct, but I refrain from creating another set of Vector2
				
				fingerIdMapping.TryGetValue(-2, out currentTouch);
				if (currentTouch != null)
					fingerIdMapping[-2].Update(touch);
				else
				{
					touch.deltaPosition = Vector3.zero;
					BeginTracking(touch);
				}
			}
		}
		lastMousePos = Input.mousePosition;
	}
	
	private void MouseMultiTouch()
	{
		if (Input.GetKey(KeyCode.LeftControl))
		{
			if (!isMultiTouch)
			{
				isMultiTouch = true;
				// The centre is fixed where Ctrl was pressed, so the mirrored point starts on the
				// cursor.
				multiTouchCenter = Input.mousePosition;
			}
			else
			{
				if (Input.GetKey(KeyCode.LeftAlt))
						multiTouchCenter += Input.mousePosition - (Vector3)lastMousePos;
			}
		}
		else
			isMultiTouch = false;
	}
	
	private void HandleTouches()
	{
		// All touches in this frame
		for (int i = 0; i < Input.touchCount; i++)
		{
			Touch        nativeTouch = Input.GetTouch(i);
			TouchTracker tracker;
			
			fingerIdMapping.TryGetValue(nativeTouch.fingerId, out tracker);
			if (tracker != null)
				tracker.Update(new TouchInfo(nativeTouch, this));
			else
				BeginTracking(new TouchInfo(nativeTouch, this));			
		}
		
		// Any dirty trackers?
		if (Input.touchCount != fingerIdMapping.Count)
		{
			// Collected first because removing from the dictionary while enumerating it would
			// throw.
			List<TouchTracker> dirtyTrackers = new List<TouchTracker>();
			foreach (TouchTracker trackerE in fingerIdMapping.Values)
			{
				if (!trackerE.isDirty)
					dirtyTrackers.Add(trackerE);
			}
			foreach (TouchTracker dirtyTracker in dirtyTrackers)
			{
				EndTracking(dirtyTracker);
			}
		}
	}
	
	private void BeginTracking( TouchInfo touch )
	{
		fingerIdMapping[touch.fingerId] = new TouchTracker(touch, this);
	}
	
	private void EndTracking( TouchTracker touchTracker )
	{
		// End runs before Remove, and its messages still reach the touched colliders.
		touchTracker.End();
		fingerIdMapping.Remove(touchTracker.fingerId());
	}
}
