// Stand-in for the engine: textures, materials, sounds, cameras, renderers and animation.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>How a texture repeats.</summary>
	public enum TextureWrapMode
	{
		Repeat = 0, Clamp = 1, Mirror = 2, MirrorOnce = 3
	}

	/// <summary>An image.</summary>
	public class Texture : Object
	{
		/// <summary>The width in pixels.</summary>
		public virtual int width { get; set; }

		/// <summary>The height in pixels.</summary>
		public virtual int height { get; set; }

		/// <summary>How the texture repeats.</summary>
		public TextureWrapMode wrapMode { get; set; }
	}

	/// <summary>An image with pixels.</summary>
	public class Texture2D : Texture
	{
		/// <summary>Creates a texture of a size.</summary>
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		/// <summary>Sets a pixel (nothing is drawn here).</summary>
		public void SetPixel(int x, int y, Color color)
		{
		}

		/// <summary>Takes the size of a PNG image (its pixels are not decoded: nothing is drawn); false if it is no PNG.</summary>
		public bool LoadImage(byte[] data)
		{
			byte[] signature = { 137, 80, 78, 71, 13, 10, 26, 10 };
			if(data == null || data.Length < 24 || !data.AsSpan(0, 8).SequenceEqual(signature))
			{
				return false;
			}
			this.width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
			this.height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
			return true;
		}

		/// <summary>Sends the pixels to the graphics card (nothing to do here).</summary>
		public void Apply()
		{
		}
	}

	/// <summary>A texture the camera renders into.</summary>
	public class RenderTexture : Texture
	{
		/// <summary>Creates a render texture of a size.</summary>
		public RenderTexture(int width, int height, int depth)
		{
			this.width = width;
			this.height = height;
		}

		/// <summary>Creates a render texture like another one.</summary>
		public RenderTexture(RenderTexture textureToCopy)
		{
			this.width = textureToCopy.width;
			this.height = textureToCopy.height;
			this.wrapMode = textureToCopy.wrapMode;
		}

		/// <summary>Creates the texture on the graphics card; true when created (nothing to do here).</summary>
		public bool Create()
		{
			return true;
		}

		/// <summary>Frees the texture on the graphics card (nothing to do here).</summary>
		public void Release()
		{
		}
	}

	/// <summary>How a surface is drawn.</summary>
	public class Material : Object
	{
		/// <summary>The main colour.</summary>
		public Color color { get; set; } = Color.white;

		/// <summary>The main texture.</summary>
		public Texture mainTexture { get; set; }
	}

	/// <summary>A sound.</summary>
	public class AudioClip : Object
	{
		/// <summary>The length in seconds.</summary>
		public float length { get; private set; }

		/// <summary>Creates a clip of a length in samples.</summary>
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			AudioClip clip = new AudioClip();
			clip.name = name;
			clip.length = frequency > 0 ? (float)lengthSamples / frequency : 0;
			return clip;
		}
	}

	/// <summary>Hears the sounds; holds the global volume.</summary>
	public class AudioListener : Behaviour
	{
		/// <summary>The global volume (0..1).</summary>
		public static float volume { get; set; } = 1;
	}

	/// <summary>Plays sounds; a clip plays for its length in game time.</summary>
	public class AudioSource : Behaviour
	{
		private float startTime = -1;

		private float oneShotEnd = -1;

		/// <summary>The clip.</summary>
		public AudioClip clip { get; set; }

		/// <summary>The volume (0..1).</summary>
		public float volume { get; set; } = 1;

		/// <summary>Loops the clip.</summary>
		public bool loop { get; set; }

		/// <summary>Plays when the object wakes.</summary>
		public bool playOnAwake { get; set; } = true;

		/// <summary>True while the clip or a one-shot plays.</summary>
		public bool isPlaying
		{
			get { return (this.startTime >= 0 && this.clip != null && (this.loop || Time.time - this.startTime < this.clip.length)) ||
				Time.time < this.oneShotEnd; }
		}

		/// <summary>The position in the clip in seconds.</summary>
		public float time
		{
			get
			{
				if(this.startTime < 0 || this.clip == null || this.clip.length <= 0)
				{
					return 0;
				}
				float t = Time.time - this.startTime;
				return this.loop ? t % this.clip.length : Math.Min(t, this.clip.length);
			}
			set { this.startTime = Time.time - value; }
		}

		/// <summary>Plays the clip from the start.</summary>
		public void Play()
		{
			this.startTime = Time.time;
		}

		/// <summary>Stops the clip.</summary>
		public void Stop()
		{
			this.startTime = -1;
			this.oneShotEnd = -1;
		}

		/// <summary>Plays a clip once beside the own clip.</summary>
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			this.oneShotEnd = Math.Max(this.oneShotEnd, Time.time + clip.length);
		}
	}

	/// <summary>A camera.</summary>
	public class Camera : Behaviour
	{
		/// <summary>The first enabled camera tagged "MainCamera", or null.</summary>
		public static Camera main
		{
			get
			{
				foreach(Camera c in allCameras)
				{
					if(c.CompareTag("MainCamera"))
					{
						return c;
					}
				}
				return null;
			}
		}

		/// <summary>All enabled cameras.</summary>
		public static Camera[] allCameras
		{
			get
			{
				List<Camera> list = new List<Camera>();
				foreach(Camera c in FindObjectsOfType<Camera>())
				{
					if(c.isActiveAndEnabled)
					{
						list.Add(c);
					}
				}
				return list.ToArray();
			}
		}

		/// <summary>The number of enabled cameras.</summary>
		public static int allCamerasCount { get { return allCameras.Length; } }

		/// <summary>The vertical field of view in degrees.</summary>
		public float fieldOfView { get; set; } = 60;

		/// <summary>The near clipping distance.</summary>
		public float nearClipPlane { get; set; } = 0.3f;

		/// <summary>The texture to render into (null = screen).</summary>
		public RenderTexture targetTexture { get; set; }

		/// <summary>A world point on the screen; z is the distance along the view.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = this.transform.InverseTransformPoint(position);
			float t = (float)Math.Tan(this.fieldOfView * Mathf.Deg2Rad / 2);
			float aspect = (float)Screen.width / Screen.height;
			if(local.z == 0)
			{
				return new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
			}
			float x = local.x / (local.z * t * aspect);
			float y = local.y / (local.z * t);
			return new Vector3((x + 1) / 2 * Screen.width, (y + 1) / 2 * Screen.height, local.z);
		}

		/// <summary>The ray from the camera through a screen point.</summary>
		public Ray ScreenPointToRay(Vector3 position)
		{
			float t = (float)Math.Tan(this.fieldOfView * Mathf.Deg2Rad / 2);
			float aspect = (float)Screen.width / Screen.height;
			float x = (position.x / Screen.width * 2 - 1) * t * aspect;
			float y = (position.y / Screen.height * 2 - 1) * t;
			return new Ray(this.transform.position, this.transform.TransformDirection(new Vector3(x, y, 1)));
		}
	}

	/// <summary>Draws a mesh with materials.</summary>
	public class Renderer : Component
	{
		/// <summary>Disabled renderers draw nothing.</summary>
		public bool enabled { get; set; } = true;

		/// <summary>The material.</summary>
		public Material material { get; set; }

		/// <summary>True if it draws: enabled on an active object with a camera.</summary>
		public bool isVisible
		{
			get { return this.enabled && this.gameObject.activeInHierarchy && Camera.allCamerasCount > 0; }
		}
	}

	/// <summary>Direct drawing (draws nothing here).</summary>
	public static class Graphics
	{
		/// <summary>Draws a texture with a material.</summary>
		public static void DrawTexture(Rect screenRect, Texture texture, Material mat)
		{
		}

		/// <summary>Draws a part of a texture with borders and a material.</summary>
		public static void DrawTexture(Rect screenRect, Texture texture, Rect sourceRect, int leftBorder, int rightBorder, int topBorder, int bottomBorder, Material mat)
		{
		}
	}

	/// <summary>Switches levels of detail.</summary>
	public class LODGroup : Component
	{
		/// <summary>Disabled groups switch nothing.</summary>
		public bool enabled { get; set; } = true;
	}

	/// <summary>Emits particles.</summary>
	public class ParticleSystem : Component
	{
		/// <summary>Starts emitting, with the child systems if withChildren (nothing is drawn here).</summary>
		public void Play(bool withChildren)
		{
		}

		/// <summary>Stops emitting, with the child systems if withChildren (nothing is drawn here).</summary>
		public void Stop(bool withChildren)
		{
		}
	}

	/// <summary>The old particle emitter.</summary>
	public class ParticleEmitter : Component
	{
		/// <summary>Emits particles while true.</summary>
		public bool emit { get; set; }

		/// <summary>Disabled emitters do nothing.</summary>
		public bool enabled { get; set; } = true;
	}

	/// <summary>An animation clip.</summary>
	public class AnimationClip : Object
	{
		/// <summary>The length in seconds.</summary>
		public float length { get; set; }
	}

	/// <summary>The controller of an animator: its clips.</summary>
	public class RuntimeAnimatorController : Object
	{
		/// <summary>The clips.</summary>
		public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
	}

	/// <summary>Plays animations by state machine.</summary>
	public class Animator : Behaviour
	{
		/// <summary>The controller.</summary>
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }

		/// <summary>The playback speed.</summary>
		public float speed { get; set; } = 1;
	}

	/// <summary>The state of a clip in an animation.</summary>
	public class AnimationState
	{
		/// <summary>The clip.</summary>
		public AnimationClip clip { get; internal set; }

		/// <summary>The clip's length in seconds.</summary>
		public float length { get { return this.clip != null ? this.clip.length : 0; } }

		/// <summary>The playback speed.</summary>
		public float speed { get; set; } = 1;

		/// <summary>True while playing.</summary>
		public bool enabled { get; set; }
	}

	/// <summary>Plays animation clips by name.</summary>
	public class Animation : Behaviour
	{
		private Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

		/// <summary>The state of the named clip, or null.</summary>
		public AnimationState this[string name]
		{
			get
			{
				AnimationState state;
				return name != null && this.states.TryGetValue(name, out state) ? state : null;
			}
		}

		/// <summary>Plays the named clip, stopping the others; false if there is no such clip.</summary>
		public bool Play(string animation)
		{
			AnimationState state = this[animation];
			if(state == null)
			{
				return false;
			}
			foreach(AnimationState other in this.states.Values)
			{
				other.enabled = false;
			}
			state.enabled = true;
			return true;
		}

		/// <summary>True while the named clip plays.</summary>
		public bool IsPlaying(string name)
		{
			AnimationState state = this[name];
			return state != null && state.enabled;
		}

		/// <summary>Stops the named clip.</summary>
		public void Stop(string name)
		{
			AnimationState state = this[name];
			if(state != null)
			{
				state.enabled = false;
			}
		}
	}

	/// <summary>A key of a curve.</summary>
	public struct Keyframe
	{
		/// <summary>The time.</summary>
		public float time { get; set; }
	}

	/// <summary>A curve of keys.</summary>
	[Serializable]
	public class AnimationCurve
	{
		/// <summary>The keys, sorted by time.</summary>
		public Keyframe[] keys { get; set; }

		/// <summary>The number of keys.</summary>
		public int length { get { return this.keys != null ? this.keys.Length : 0; } }

		/// <summary>The key at the index.</summary>
		public Keyframe this[int index] { get { return this.keys[index]; } }
	}
}
