// The host's part: loads level 0, then runs frames driven by the commands read from standard input.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Game {
	public static void Start() {
		// Builders by level index: 0 boot, 1 menu, then 2 normal shots, 3 spread (piercing 1,
		// angle 0.5) and 4 rifle (piercing 1, angle 0); the first frame then loads level 0.
		Application.Boot(Scenes.boot, Scenes.menu, () => Scenes.level(0, 0), () => Scenes.level(1, 0.5f), () => Scenes.level(1, 0));
		frame();
	}

	public static void Main() {
		Start();
		string line;
		// Stops at the end of input or once a script has called Quit.
		while (!Application.quitting && (line = Console.ReadLine()) != null) {
			try {
				Do(line);
			} catch (Exception e) {
				Console.WriteLine(e.Message);
			}
		}
	}

	// One command: wait S, click NAME, touch WHERE PHASE [WHERE PHASE], key NAME or show.
	public static void Do(string line) {
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return;
		switch (w[0]) {
		case "wait":
			// Seconds become whole frames: wait 1 is 60 frames of 1/60 s, wait 0.02 rounds 1.2 to
			// one frame, and anything under half a frame runs none.
			for (int i = (int)Math.Round(float.Parse(w[1]) / Time.deltaTime); i > 0; i--) frame();
			break;
		case "click":
			Input.mousePosition = screenPoint(w[1]);
			// The press and the release go to separate frames because each frame clears the mouse
			// flags.
			Input.mouseDown = true;
			frame();
			Input.mouseUp = true;
			frame();
			break;
		case "touch":
			List<Touch> touches = new List<Touch>();
			for (int i = 1; i < w.Length; ) {
				float x;
				// An entry is either screen x y or an object name, followed by a phase in any
				// case; touch 300 400 moved uses three words, touch ShootButton began two.
				Vector3 p = float.TryParse(w[i], out x) ? new Vector3(x, float.Parse(w[++i]), 0) : screenPoint(w[i]);
				touches.Add(new Touch { position = new Vector2(p.x, p.y), phase = (TouchPhase)Enum.Parse(typeof(TouchPhase), w[i + 1], true) });
				i += 2;
			}
			Input.touches = touches.ToArray();
			frame();
			break;
		case "key":
			Input.key = w[1];
			frame();
			break;
		case "show":
			Console.WriteLine("level " + Application.loadedLevel);
			foreach (GameObject o in GameObject.scene) {
				Renderer r = o.renderer;
				if (!o.activeInHierarchy || r == null || !r.enabled) continue;
				TextMesh t = o.GetComponent<TextMesh>();
				Console.WriteLine(o.name + " " + o.transform.position + " " + (r.material.mainTexture == null ? "-" : r.material.mainTexture.name)
					+ " " + r.material.color + (t == null ? "" : " \"" + t.text + "\""));
			}
			break;
		default:
			throw new ArgumentException("unknown command: " + w[0]);
		}
	}

	static void frame() {
		if (!Application.quitting) Application.Frame();
	}

	static Vector3 screenPoint(string name) {
		GameObject o = GameObject.scene.Find(g => g.name == name && g.activeInHierarchy);
		if (o == null) throw new ArgumentException("no object " + name);
		return Camera.main.WorldToScreenPoint(o.transform.position);
	}
}
