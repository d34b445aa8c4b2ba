/*
 * Feeds mouse and finger input to TouchManager through the engine and records which OnTouch
 * messages reach the collider under the pointer, and in what order. Moving too far or leaving the
 * collider cancels a tap. Two fingers form a gesture with pinch, twist and centre, and Control
 * with the mouse mirrors a second finger. CameraRotate orbits its camera around a target from
 * two-finger pans, keeps pitch and field of view within bounds, and disables itself without a
 * touch manager or target.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TouchTests : World
{
	class Probe : MonoBehaviour
	{
		public List<string> got = new List<string>();

		void OnTouchDown() { got.Add("Down"); }
		void OnTouchUp() { got.Add("Up"); }
		void OnTouchTap() { got.Add("Tap"); }
		void OnTouchDoubleTap() { got.Add("DoubleTap"); }
		void OnTouchOver() { got.Add("Over"); }
		void OnTouchDrag() { got.Add("Drag"); }
		void OnTouchLongPress() { got.Add("LongPress"); }
		void OnTouchLeave() { got.Add("Leave"); }
	}

	// A camera 10 units before a 2-unit box at the screen's centre, and a touch manager.
	static TouchManager Setup(out Probe probe)
	{
		GameObject cam = new GameObject("cam");
		cam.transform.position = new Vector3(0, 0, -10);
		TouchManager manager = new GameObject("touch").AddComponent<TouchManager>();
		manager.inputCamera = cam.AddComponent<Camera>();
		GameObject box = new GameObject("box");
		box.AddComponent<BoxCollider>().size = new Vector3(2, 2, 2);
		probe = box.AddComponent<Probe>();
		Engine.Frame();
		return manager;
	}

	/// <summary>
	/// Each call replaces every touch with one per finger, its fingerId taken from the index and
	/// tapCount set to 1, then runs a single frame. A finger left out of a call is gone in that
	/// frame.
	/// </summary>
	static void Fingers(TouchPhase phase, params (float x, float y, float dx, float dy)[] fingers)
	{
		Engine.touches.Clear();
		for (int i = 0; i < fingers.Length; i++)
			Engine.touches.Add(new Touch { fingerId = i, phase = phase, tapCount = 1, position = new Vector2(fingers[i].x, fingers[i].y), deltaPosition = new Vector2(fingers[i].dx, fingers[i].dy) });
		Engine.Frame();
	}

	[Fact]
	public void TouchesSendTheirMessagesToTheColliderUnderThem()
	{
		Setup(out Probe probe);
		// The point 512, 384 is the centre of the 1024 by 768 screen, where the camera's ray meets
		// the box.
		Engine.mousePosition = new Vector3(512, 384, 0);
		Engine.mouseButton = true;
		Engine.Frame();
		Engine.mouseButton = false;
		Engine.Frame();
		Assert.Equal(new[] { "Down", "Up", "Tap" }, probe.got);

		probe.got.Clear();
		Fingers(TouchPhase.Began, (512, 384, 0, 0));
		// Forty frames of one-pixel jitter keep the finger on the box. They produce exactly one
		// LongPress along with Over and Drag, and the release still ends in Up and Tap.
		for (int i = 0; i < 40; i++)
			Fingers(TouchPhase.Moved, (512 + i % 2, 384, i % 2 * 2 - 1, 0));
		Assert.Single(probe.got, "LongPress");
		Assert.Contains("Over", probe.got);
		Assert.Contains("Drag", probe.got);
		Engine.touches.Clear();
		Engine.Frame();
		Assert.Equal(new[] { "Up", "Tap" }, probe.got.GetRange(probe.got.Count - 2, 2).ToArray());

		probe.got.Clear();
		Fingers(TouchPhase.Began, (512, 384, 0, 0));
		// A touch that ends with tapCount 2 gives DoubleTap in place of Tap.
		Engine.touches[0] = new Touch { phase = TouchPhase.Ended, tapCount = 2, position = new Vector2(512, 384) };
		Engine.Frame();
		Assert.Equal(new[] { "Down", "Up", "DoubleTap" }, probe.got);
	}

	[Fact]
	public void MovingTooFarOrLeavingTheColliderCancelsTheTap()
	{
		TouchManager manager = Setup(out Probe probe);
		Fingers(TouchPhase.Began, (512, 384, 0, 0));
		// A move of 11 pixels is enough to cancel the tap.
		Fingers(TouchPhase.Moved, (523, 384, 11, 0));
		Fingers(TouchPhase.Ended, (523, 384, 0, 0));
		Assert.DoesNotContain("Tap", probe.got);

		probe.got.Clear();
		Fingers(TouchPhase.Began, (512, 384, 0, 0));
		// Leaving the box and coming back logs Leave then Over, and the release gives Up but no
		// Tap.
		Fingers(TouchPhase.Moved, (900, 384, 0, 0));
		Fingers(TouchPhase.Moved, (512, 384, 0, 0));
		Fingers(TouchPhase.Ended, (512, 384, 0, 0));
		Assert.Equal(new[] { "Down", "Leave", "Over", "Drag", "Up" }, probe.got);

		probe.got.Clear();
		// With registerLongPress off, the same 11-pixel move still cancels the tap.
		manager.registerLongPress = false;
		Fingers(TouchPhase.Began, (512, 384, 0, 0));
		Fingers(TouchPhase.Moved, (523, 384, 11, 0));
		Fingers(TouchPhase.Ended, (523, 384, 0, 0));
		Assert.DoesNotContain("Tap", probe.got);
	}

	[Fact]
	public void TwoFingersMakeAGestureWithPinchAndTwist()
	{
		TouchManager manager = Setup(out Probe probe);
		Fingers(TouchPhase.Began, (400, 384, 0, 0), (600, 384, 0, 0));
		// The fingers go from 200 to 220 apart, a pinch of 20, with no twist and the centre midway
		// at (500, 384).
		Fingers(TouchPhase.Moved, (390, 384, -10, 0), (610, 384, 10, 0));
		Assert.True(manager.IsMultiTouchGesture());
		Assert.Equal(20, manager.DeltaPinch(), 3);
		Assert.Equal(0, manager.DeltaTwist(), 3);
		Assert.Equal("(500, 384)", manager.GestureCenter().ToString());
		// Lowering the left finger and raising the right turns the line between them one way for a
		// positive twist, and the reverse move gives a negative one.
		Fingers(TouchPhase.Moved, (390, 374, 0, -10), (610, 394, 0, 10));
		Assert.True(manager.DeltaTwist() > 0);
		Fingers(TouchPhase.Moved, (390, 384, 0, 10), (610, 384, 0, -10));
		Assert.True(manager.DeltaTwist() < 0);
		// Three fingers, or one, do not count as a gesture.
		Fingers(TouchPhase.Moved, (390, 384, 0, 0), (610, 384, 0, 0), (500, 500, 0, 0));
		Assert.False(manager.IsMultiTouchGesture());
		Fingers(TouchPhase.Moved, (390, 384, 0, 0));
		Assert.False(manager.IsMultiTouchGesture());
	}

	[Fact]
	public void ControlMirrorsASecondFingerForTheMouse()
	{
		TouchManager manager = Setup(out Probe probe);
		Engine.keys.Add(KeyCode.LeftControl);
		Engine.mouseButton = true;
		Engine.mousePosition = new Vector3(100, 100, 0);
		Engine.Frame();
		Engine.mousePosition = new Vector3(130, 120, 0);
		Engine.Frame();
		// The mirrored finger reflects the mouse through the point where the button went down:
		// moving from (100, 100) to (130, 120) puts it at (70, 80). The spread between the two
		// counts as a pinch.
		Assert.Equal("(70, 80, 0)", manager.SecondTouch().ToString());
		Assert.True(manager.IsMultiTouchGesture() && manager.DeltaPinch() > 0);
	}

	static CameraRotate RotatingCamera(out Camera camera)
	{
		GameObject target = new GameObject("target");
		GameObject go = new GameObject("Main Camera") { tag = "MainCamera" };
		// The camera starts at (0, 32, -80) with the target at the origin, a distance of about
		// 86.16.
		go.transform.position = new Vector3(0, 32, -80);
		camera = go.AddComponent<Camera>();
		CameraRotate rotate = go.AddComponent<CameraRotate>();
		rotate.touchManager = go.AddComponent<TouchManager>();
		rotate.target = target.transform;
		Engine.Frame();
		return rotate;
	}

	static void Pan(float dx, float dy, float spread, int frames)
	{
		// Two fingers at x 12 and 1012 move together by dx, dy each frame while each spreads
		// outward by spread, so dx and dy pan and spread pinches. The touches are then lifted, and
		// a second passes before the test reads the camera.
		Fingers(TouchPhase.Began, (12, 384, 0, 0), (1012, 384, 0, 0));
		for (int i = 1; i <= frames; i++)
			Fingers(TouchPhase.Moved, (12 + dx * i - spread * i, 384 + dy * i, dx - spread, dy), (1012 + dx * i + spread * i, 384 + dy * i, dx + spread, dy));
		Engine.touches.Clear();
		Host.Wait(1);
	}

	[Fact]
	public void TwoFingersTurnTheCameraAroundItsTarget()
	{
		CameraRotate rotate = RotatingCamera(out Camera camera);
		float pitch = camera.transform.rotation.eulerAngles.x;
		Pan(10, 0, 0, 10);
		// A sideways pan orbits the camera: x changes while pitch, the 86.16 distance and the
		// 60-degree field of view stay the same, and it no longer moves a second later.
		Assert.NotEqual(0, camera.transform.position.x, 1);
		Assert.Equal(pitch, camera.transform.rotation.eulerAngles.x, 1);
		Assert.Equal(86.16f, (camera.transform.position - rotate.target.position).magnitude, 1);
		Assert.Equal(60, camera.fieldOfView);
		Vector3 stopped = camera.transform.position;
		Host.Wait(1);
		Assert.Equal(stopped.ToString(), camera.transform.position.ToString());
	}

	[Fact]
	public void ThePitchAndFieldOfViewStayInTheirBounds()
	{
		CameraRotate rotate = RotatingCamera(out Camera camera);
		// Long pans each way stop pitch at 15 and 80 degrees, and pinching in and out stops the
		// field of view at 20 and 90.
		Pan(0, 20, 0, 30);
		Assert.Equal(15, camera.transform.rotation.eulerAngles.x, 1);
		Pan(0, -20, 0, 60);
		Assert.Equal(80, camera.transform.rotation.eulerAngles.x, 1);
		Pan(0, 0, -12, 30);
		Assert.Equal(20, camera.fieldOfView);
		Pan(0, 0, 20, 30);
		Assert.Equal(90, camera.fieldOfView);
	}

	[Fact]
	public void WithoutATouchManagerOrTargetTheCameraStops()
	{
		// Each check needs one frame to run. A missing touch manager, then a missing target,
		// disables the component and logs its warning.
		CameraRotate rotate = new GameObject("cam").AddComponent<CameraRotate>();
		rotate.gameObject.AddComponent<Camera>();
		Engine.Frame();
		Assert.False(rotate.enabled);
		Assert.Contains("Warning: No TouchManager connected.", Engine.log);
		rotate = new GameObject("cam").AddComponent<CameraRotate>();
		rotate.touchManager = rotate.gameObject.AddComponent<TouchManager>();
		Engine.Frame();
		Assert.False(rotate.enabled);
		Assert.Contains("Warning: No target set.", Engine.log);
	}
}
