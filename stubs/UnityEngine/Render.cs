// Stand-in for the Unity engine's renderers, text, art and sound: nothing is drawn or heard, Play prints a line.
using System;

namespace UnityEngine {
	public class Material {
		public Color color = Color.white;
		public Texture mainTexture;
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material();
	}

	public class MeshRenderer : Renderer {
	}

	public class LineRenderer : Renderer {
		public Vector3 start, end;
		public void SetPosition(int index, Vector3 position) {
			// Any index above 0 sets the end; Unity keeps a point per index.
			if (index == 0) start = position; else end = position;
		}
	}

	public class Texture : Object {
	}

	public class Texture2D : Texture {
	}

	public class TextMesh : Component {
		public string text = "";
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		float level = 1;
		public float volume { get { return level; } set { level = Math.Clamp(value, 0, 1); } }
		public void Play() { Debug.Log(name + " plays " + (clip == null ? "nothing" : clip.name)); }
	}
}
