// A stand-in for the Unity engine: cameras, colliders and rays, GUI, sound and animation. Nothing is
// rendered or heard: GUI records what it draws for the host, and a sound played is printed.
using System;

namespace UnityEngine {
	public class Camera : Behaviour {
		public float fieldOfView = 60;

		// A perspective camera over the screen: x and y in pixels from the bottom-left, z in units in front.
		public Vector3 ScreenToWorldPoint(Vector3 position) {
			float halfHeight = position.z * (float)Math.Tan(fieldOfView * Math.PI / 360);
			float halfWidth = halfHeight * Screen.width / Screen.height;
			var local = new Vector3((position.x / Screen.width * 2 - 1) * halfWidth, (position.y / Screen.height * 2 - 1) * halfHeight, position.z);
			return transform.position + transform.rotation * local;
		}
	}

	public class Collider : Component {
	}

	public class SphereCollider : Collider {
		public float radius = 0.5f;
	}

	public struct RaycastHit {
		public Vector3 point;
		public Vector3 normal;
		public Collider collider;
	}

	public static class Physics {
		// The nearest sphere that the ray meets within distance, leaving out one that holds the ray's origin.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) {
			hitInfo = new RaycastHit();
			var ray = direction.normalized;
			foreach (SphereCollider sphere in Object.FindObjectsOfType(typeof(SphereCollider))) {
				var center = sphere.transform.position;
				var toCenter = center - origin;
				float along = Vector3.Dot(toCenter, ray), squared = sphere.radius * sphere.radius;
				float missBy = Vector3.Dot(toCenter, toCenter) - along * along;
				if (toCenter.magnitude <= sphere.radius || along < 0 || missBy > squared) continue;
				float at = along - (float)Math.Sqrt(squared - missBy);
				if (at > distance) continue;
				distance = at;
				hitInfo.point = origin + ray * at;
				hitInfo.normal = (hitInfo.point - center).normalized;
				hitInfo.collider = sphere;
			}
			return hitInfo.collider != null;
		}
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public class Texture : Object {
	}

	public class Texture2D : Texture {
		public Texture2D(int width, int height) { }
	}

	public class GUIStyle {
	}

	public class GUISkin : Object {
	}

	public class GUIText : Behaviour {
		public string text;
	}

	// Origin at the top-left; a Button is pressed when the host's click of this frame falls inside it.
	public static class GUI {
		public static GUISkin skin;
		public static Color color = new Color(1, 1, 1, 1);

		public static void DrawTexture(Rect position, Texture image) {
			Engine.Drawn.Add(FormattableString.Invariant($"DrawTexture {image?.name} alpha {Mathf.Clamp01(color.a):0.##}"));
		}
		public static void Box(Rect position, Texture image, GUIStyle style) { Engine.Drawn.Add("Box " + image?.name); }
		public static bool Button(Rect position, Texture image) {
			Engine.Drawn.Add("Button " + image?.name);
			return Engine.Click is (float x, float y) && x >= position.x && x < position.x + position.width && y >= position.y && y < position.y + position.height;
		}
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public void Play() { Console.WriteLine("sound " + gameObject.name); }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Console.WriteLine("sound " + clip.name + " at " + position); }
	}

	public class Animation : Behaviour {
		string playing;
		public bool Play(string animation) { playing = animation; return true; }
		public void CrossFade(string animation, float fadeLength) { playing = animation; }
		public bool IsPlaying(string name) { return playing == name; }
	}
}
