// Stand-in for the Unity engine (UnityEngine): placeholder art, renderers, the top-down orthographic
// camera, box colliders with the ray test, and animation clips that run for their length.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public Texture(string name) { this.name = name; }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Material(string name) { this.name = name; }
		internal Material Copy() { return (Material)MemberwiseClone(); }
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		Material shared;
		bool own;

		/// <summary>Reading gives this renderer's own copy, so a change shows on it alone.</summary>
		public Material material
		{
			get
			{
				if (!own && shared != null)
				{
					shared = shared.Copy();
					own = true;
				}
				return shared;
			}
			set
			{
				shared = value;
				own = false;
			}
		}
		public Material sharedMaterial { get { return shared; } }
		internal override Component Copy()
		{
			Renderer r = (Renderer)base.Copy();
			r.own = false;
			return r;
		}
	}

	public class SkinnedMeshRenderer : Renderer { }

	public class GUITexture : Component
	{
		public Texture texture;
		public Rect pixelInset;
	}

	public class Camera : Component
	{
		public float orthographicSize = 5;
		/// <summary>The view starts this far above the camera (a negative near plane).</summary>
		const float nearClipPlane = -100;

		public static Camera main
		{
			get
			{
				GameObject g = GameObject.FindWithTag("MainCamera");
				return g == null ? null : g.GetComponent<Camera>();
			}
		}

		float UnitsPerPixel { get { return 2 * orthographicSize / Screen.height; } }

		/// <summary>Looking straight down: screen x runs along world x, screen y along world z.</summary>
		public Ray ScreenPointToRay(Vector2 p)
		{
			Vector3 c = transform.position;
			Vector3 origin = new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y - nearClipPlane, c.z + (p.y - Screen.height / 2f) * UnitsPerPixel);
			return new Ray(origin, new Vector3(0, -1, 0));
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / UnitsPerPixel + Screen.width / 2f, (p.z - c.z) / UnitsPerPixel + Screen.height / 2f, p.y - c.y);
		}
	}

	public class Collider : Component
	{
		public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
	}

	/// <summary>A box around its object's position.</summary>
	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);
		public override Bounds bounds { get { return new Bounds(transform.position, size); } }
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
	}

	public static class Physics
	{
		/// <summary>The nearest box hit by a downward ray, among active objects on the mask's layers.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = new RaycastHit();
			float best = maxDistance;
			foreach (GameObject g in Engine.Active())
			{
				Collider c = g.GetComponent<Collider>();
				if (c == null || (layerMask & (1 << g.layer)) == 0)
					continue;
				Bounds b = c.bounds;
				float distance = ray.origin.y - b.max.y;
				if (ray.origin.x >= b.min.x && ray.origin.x <= b.max.x && ray.origin.z >= b.min.z && ray.origin.z <= b.max.z
					&& distance >= 0 && distance <= best)
				{
					best = distance;
					hit.collider = c;
					hit.point = new Vector3(ray.origin.x, b.max.y, ray.origin.z);
				}
			}
			return hit.collider != null;
		}
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1;
		internal float length, time;
		internal bool loop, playing;
	}

	/// <summary>Clips with a length and a loop flag; a clip ends after length / speed.</summary>
	public class Animation : Component, IEnumerable
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		public void AddClip(string clipName, float length, bool loop)
		{
			states[clipName] = new AnimationState { name = clipName, length = length, loop = loop };
		}
		public bool isPlaying { get { foreach (AnimationState s in states.Values) if (s.playing) return true; return false; } }
		public bool IsPlaying(string clipName) { return states.ContainsKey(clipName) && states[clipName].playing; }
		public void Stop() { foreach (AnimationState s in states.Values) s.playing = false; }
		public void Play(string clipName)
		{
			Stop();
			if (!states.ContainsKey(clipName))
				return;
			states[clipName].time = 0;
			states[clipName].playing = true;
		}
		/// <summary>Moves to the clip; one that is already playing goes on.</summary>
		public void CrossFade(string clipName)
		{
			if (!IsPlaying(clipName))
				Play(clipName);
		}
		public IEnumerator GetEnumerator() { return states.Values.GetEnumerator(); }

		internal void Advance(float dt)
		{
			foreach (AnimationState s in states.Values)
				if (s.playing && !s.loop && (s.time += dt * s.speed) >= s.length)
					s.playing = false;
		}
		internal override Component Copy()
		{
			Animation a = (Animation)base.Copy();
			a.states = new Dictionary<string, AnimationState>();
			foreach (AnimationState s in states.Values)
				a.AddClip(s.name, s.length, s.loop);
			return a;
		}
	}
}
