// The host's commands: typed input for the frames it runs, and the screen as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Host
{
	// The mouse pressed and released at screen pixel x y (origin bottom left), a few frames apart.
	public static void Tap(float x, float y)
	{
		Engine.mousePosition = new Vector3(x, y, 0);
		Engine.mouseButton = true;
		Engine.Frames(3);
		Engine.mouseButton = false;
		Engine.Frames(2);
	}

	// Pressed at the first point, moved to the second over several frames, released; left Control
	// and Alt held throughout when asked. Control goes down a frame earlier with the cursor at the
	// screen's centre, where the second finger's mirror point stays unless Alt moves it along.
	public static void Drag(Vector2 from, Vector2 to, bool ctrl, bool alt)
	{
		if (ctrl)
		{
			Engine.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
			Engine.keys.Add(KeyCode.LeftControl);
			Engine.Frame();
		}
		if (alt)
			Engine.keys.Add(KeyCode.LeftAlt);
		Engine.mouseButton = true;
		for (int i = 0; i <= 10; i++)
		{
			Engine.mousePosition = from + (to - from) * (i / 10f);
			Engine.Frame();
		}
		Engine.mouseButton = false;
		Engine.Frame();
		Engine.keys.Clear();
		Engine.Frame();
	}

	public static void Key(KeyCode key)
	{
		Engine.keys.Add(key);
		Engine.Frame();
		Engine.keys.Remove(key);
		Engine.Frame();
	}

	public static void Wait(float seconds) { Engine.Frames((int)Math.Round(seconds / Time.deltaTime)); }

	static Camera ViewCamera()
	{
		foreach (GameObject go in Engine.sceneObjects)
			if (go.activeInHierarchy && go.GetComponent<Camera>() is Camera c && c.enabled)
				return c;
		return null;
	}

	// The screen point of an object as the camera that is on sees it.
	public static Vector2 ScreenPoint(GameObject go) { return ViewCamera().WorldToScreenPoint(go.transform.position); }

	static bool InView(Camera cam, Vector3 position, out Vector3 p)
	{
		p = cam.WorldToScreenPoint(position);
		return p.z > 0 && p.x >= 0 && p.x < Screen.width && p.y >= 0 && p.y < Screen.height;
	}

	static void Textures(Transform t, List<string> names)
	{
		if (t.GetComponent<Renderer>() is Renderer r && r.enabled)
			foreach (string property in r.material.GetTexturePropertyNames())
				if (r.material.GetTexture(property) is Texture tex && !names.Contains(tex.name))
					names.Add(tex.name);
		foreach (Transform child in t)
			if (child.gameObject.activeSelf)
				Textures(child, names);
	}

	static string At(Vector3 p) { return "(" + p.x.ToString("0") + ", " + p.y.ToString("0") + ")"; }

	// Which camera is on; each active object with a collider in its view, with its screen point and
	// textures; each text on screen.
	public static string Look()
	{
		var lines = new List<string>();
		Camera cam = ViewCamera();
		lines.Add("camera: " + (cam == null ? "none" : cam.name));
		foreach (GameObject go in Engine.sceneObjects.Where(o => o.activeInHierarchy))
		{
			Vector3 p;
			if (cam != null && go.GetComponent<BoxCollider>() && InView(cam, go.transform.position, out p))
			{
				var names = new List<string>();
				Textures(go.transform, names);
				lines.Add(go.name + " at " + At(p) + (names.Count > 0 ? ": " + string.Join(", ", names) : ""));
			}
			if (cam != null && go.GetComponent<TextMesh>() is TextMesh mesh && InView(cam, go.transform.position, out p))
				lines.Add("text " + go.name + " at " + At(p) + ": " + mesh.text.Replace("\n", " | "));
			if (go.GetComponent<GUIText>() is GUIText guiText)
				lines.Add("text " + go.name + ": " + guiText.text);
			if (go.GetComponent<GUITexture>() is GUITexture button)
				lines.Add("button " + go.name + " at " + button.screenRect);
		}
		foreach (string label in Engine.guiLabels)
			lines.Add("label " + label);
		return string.Join("\n", lines);
	}

	public static void Run(string line)
	{
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		float F(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
		try
		{
			switch (w.Length == 0 ? "" : w[0])
			{
				case "": break;
				case "tap": Tap(F(1), F(2)); break;
				case "drag": Drag(new Vector2(F(1), F(2)), new Vector2(F(3), F(4)), w.Contains("ctrl"), w.Contains("alt")); break;
				case "key": Key(Enum.Parse<KeyCode>(w[1])); break;
				case "wait": Wait(F(1)); break;
				case "look": Console.WriteLine(Look()); break;
				default: throw new FormatException();
			}
		}
		catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
		{
			Console.WriteLine("commands: tap X Y | drag X1 Y1 X2 Y2 [ctrl] [alt] | key NAME | wait S | look");
		}
	}
}
