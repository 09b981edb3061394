// Plain stand-in for the Unity engine (no physics simulation, no renderer): colliders, rigidbody, renderer, audio, animation, camera, raycast.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum AnimationPlayMode
	{
		Stop,
		Queue,
		Mix
	}

	public class Collider : Component
	{
		public bool isTrigger;
		public bool enabled = true;
	}

	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	public class Rigidbody : Component
	{
		/// <summary>
		/// Empty in this stub, so no force moves anything, whereas Unity's Rigidbody.AddForce
		/// pushes the body in the physics simulation.
		/// </summary>
		public void AddForce(Vector3 force)
		{
		}
	}

	public class Material : Object
	{
		public Color color = Color.white;
	}

	public class Renderer : Component
	{
		public Material material = new Material();

		internal override Component Copy()
		{
			Renderer r = (Renderer)base.Copy();
			r.material = new Material { name = material.name, color = material.color };
			return r;
		}
	}

	public class ParticleEmitter : Component
	{
		public bool emit;

		public void Emit(int count)
		{
		}
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public bool mute;
		public bool loop;
		private AudioClip playClip;
		private bool playing;
		private float playStart;

		// A new clip stops the source.
		public AudioClip clip
		{
			get { return playClip; }
			set { playClip = value; playing = false; }
		}

		public bool isPlaying
		{
			// Here every clip counts as ending 0.9999 seconds after Play unless loop is set; Unity
			// instead reports playing for the clip's actual length.
			get { return playing && (loop || Time.time - playStart < 0.9999f); }
		}

		public void Play()
		{
			playing = true;
			playStart = Time.time;
			if (!mute && (object)clip != null)
			{
				Engine.Played.Add("play " + clip.name);
			}
		}

		public void Stop()
		{
			playing = false;
		}

		public void PlayOneShot(AudioClip clip)
		{
			if (!mute && (object)clip != null)
			{
				Engine.Played.Add("play " + clip.name);
			}
		}
	}

	public class AnimationState
	{
		public string name;
		public float time;
		public float length = 1f;
		public float speed = 1f;
		public bool enabled;
	}

	public class Animation : Behaviour
	{
		internal List<AnimationState> states = new List<AnimationState>();

		/// <summary>
		/// An unknown name creates and stores a new state here, and Play(string) relies on that.
		/// Unity returns null from the indexer and does not play an animation it lacks.
		/// </summary>
		public AnimationState this[string name]
		{
			get
			{
				foreach (AnimationState s in states)
				{
					if (s.name == name)
					{
						return s;
					}
				}
				AnimationState made = new AnimationState { name = name };
				states.Add(made);
				return made;
			}
		}

		public bool isPlaying
		{
			get { return states.Exists(s => s.enabled); }
		}

		public bool Play()
		{
			(states.Count > 0 ? states[0] : this["Take 001"]).enabled = true;
			return true;
		}

		public bool Play(AnimationPlayMode mode)
		{
			return Play();
		}

		public bool Play(string animation)
		{
			this[animation].enabled = true;
			return true;
		}

		public void Stop()
		{
			foreach (AnimationState s in states)
			{
				s.enabled = false;
				s.time = 0f;
			}
		}

		internal void Advance(float dt)
		{
			foreach (AnimationState s in states)
			{
				if (!s.enabled)
				{
					continue;
				}
				s.time += dt * s.speed;
				if ((s.speed > 0f && s.time > s.length) || (s.speed < 0f && s.time < 0f))
				{
					s.enabled = false;
				}
			}
		}

		internal override Component Copy()
		{
			Animation a = (Animation)base.Copy();
			a.states = states.ConvertAll(s => new AnimationState { name = s.name, time = s.time, length = s.length, speed = s.speed, enabled = s.enabled });
			return a;
		}
	}

	public class Camera : Behaviour
	{
		public static Camera mainCamera
		{
			get
			{
				foreach (GameObject go in Engine.objects)
				{
					if (Engine.IsLive(go) && go.tag == "MainCamera")
					{
						Camera c = go.GetComponent<Camera>();
						if ((object)c != null)
						{
							return c;
						}
					}
				}
				return null;
			}
		}

		// Perspective, vertical field of view 60 degrees, world up (0,1,0); position is bottom-left based.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 forward = transform.forward.normalized;
			Vector3 right = Vector3.Cross(Vector3.up, forward).normalized;
			Vector3 up = Vector3.Cross(forward, right);
			float tan = Mathf.Tan(30f * Mathf.Deg2Rad);
			float aspect = (float)Screen.width / Screen.height;
			float ndcX = position.x / Screen.width * 2f - 1f;
			float ndcY = position.y / Screen.height * 2f - 1f;
			float z = position.z;
			return transform.position + forward * z + right * (ndcX * tan * aspect * z) + up * (ndcY * tan * z);
		}
	}

	public struct RaycastHit
	{
		public Transform transform;
		public Collider collider;
		public Vector3 point;
		public float distance;
	}

	public struct LayerMask
	{
		public static int NameToLayer(string layerName)
		{
			switch (layerName)
			{
				case "Default": return 0;
				case "TransparentFX": return 1;
				case "Ignore Raycast": return 2;
				case "Water": return 4;
				case "UI": return 5;
				case "Item": return 8;
				default: return -1;
			}
		}
	}

	public static class Physics
	{
		// The nearest sphere collider of an active object of the masked layers that the ray meets.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			Vector3 dir = direction.normalized;
			if (dir.magnitude < 0.5f)
			{
				return false;
			}
			float best = float.MaxValue;
			foreach (GameObject go in Engine.objects)
			{
				if (!Engine.IsLive(go) || ((layerMask >> go.layer) & 1) == 0)
				{
					continue;
				}
				foreach (Component c in go.components)
				{
					SphereCollider sc = c as SphereCollider;
					if ((object)sc == null || !sc.enabled)
					{
						continue;
					}
					Vector3 m = origin - go.transform.position;
					float b = Vector3.Dot(m, dir);
					float cc = Vector3.Dot(m, m) - sc.radius * sc.radius;
					float disc = b * b - cc;
					if (cc <= 0f || b > 0f || disc < 0f)
					{
						continue;
					}
					float t = -b - (float)Math.Sqrt(disc);
					if (t <= distance && t < best)
					{
						best = t;
						hitInfo.transform = go.transform;
						hitInfo.collider = sc;
						hitInfo.point = origin + dir * t;
						hitInfo.distance = t;
					}
				}
			}
			return best < float.MaxValue;
		}
	}
}
