// Stand-in for the Unity engine (UnityEngine), which is a host and is not rebuilt here. It holds
// only the members that src/ calls, plus what a host needs to set a scene up and drive it: named,
// tagged GameObjects with added components, a scene list to empty, input axes and buttons, wheel
// rpm and ground hits, and deltaTime. Vector and rotation maths hand on to System.Numerics.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenuAttribute : Attribute
	{
		public AddComponentMenuAttribute(string menuName) { }
	}

	public class GameObject
	{
		public static readonly List<GameObject> scene = new List<GameObject>();

		public readonly List<Component> components = new List<Component>();

		public string name;

		public string tag;

		public bool activeSelf = true;

		public readonly Transform transform;

		public GameObject(string name, string tag = "Untagged")
		{
			this.name = name;
			this.tag = tag;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}

		/// <summary>
		/// Unity runs Awake and OnEnable on a new component at once; this stub only links the
		/// component to its object and lists it.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}

		public static GameObject Find(string name) => scene.Find(o => o.activeSelf && o.name == name);

		public Camera camera => GetComponent<Camera>();

		public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);

		public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

		public void SetActive(bool value) => activeSelf = value;
	}

	public class Component
	{
		public GameObject gameObject;

		public Transform transform => gameObject.transform;

		public string name => gameObject.name;

		public bool CompareTag(string tag) => gameObject.tag == tag;

		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();

		public Rigidbody rigidbody => gameObject.GetComponent<Rigidbody>();

		public AudioSource audio => gameObject.GetComponent<AudioSource>();

		public GUIText guiText => gameObject.GetComponent<GUIText>();

		public Renderer renderer => gameObject.GetComponent<Renderer>();
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour { }

	public class Transform : Component
	{
		/// <summary>
		/// Here position and localPosition are separate fields that never update each other, unlike
		/// Unity, where setting one moves the other.
		/// </summary>
		public Vector3 position;

		public Vector3 localPosition;

		public Vector3 localScale = new Vector3(1, 1, 1);

		public Quaternion rotation = Quaternion.identity;
	}

	public class Collider : Component { }

	public class Rigidbody : Component
	{
		public Vector3 velocity;

		public float drag;

		public Vector3 centerOfMass;
	}

	public class AudioSource : Behaviour
	{
		public float pitch = 1;
	}

	public class Camera : Behaviour { }

	public class TextMesh : Component
	{
		public string text;
	}

	public class GUIText : Component
	{
		public string text;
	}

	public class Material
	{
		public Color color;
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public struct WheelFrictionCurve
	{
		public float stiffness;
	}

	public struct WheelHit
	{
		public float sidewaysSlip;
	}

	public class WheelCollider : Collider
	{
		public float rpm;

		public float steerAngle;

		public float motorTorque;

		public float brakeTorque;

		public WheelFrictionCurve sidewaysFriction;

		public WheelHit groundHit;

		public void GetGroundHit(out WheelHit hit) => hit = groundHit;
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		Vector3(System.Numerics.Vector3 v) : this(v.X, v.Y, v.Z) { }

		System.Numerics.Vector3 numerics => new System.Numerics.Vector3(x, y, z);

		public float magnitude => numerics.Length();

		/// <summary>
		/// A zero vector gives NaN components here through System.Numerics, while Unity's
		/// normalized returns a zero vector.
		/// </summary>
		public Vector3 normalized => new Vector3(System.Numerics.Vector3.Normalize(numerics));

		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.numerics + b.numerics);

		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.numerics - b.numerics);

		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.numerics * d);
	}

	public struct Quaternion
	{
		System.Numerics.Quaternion value;

		public static Quaternion identity => new Quaternion { value = System.Numerics.Quaternion.Identity };

		/// <summary>The rotation that turns +z toward forward, with +y up.</summary>
		public static Quaternion LookRotation(Vector3 forward)
		{
			Vector3 f = forward.normalized;
			return new Quaternion { value = System.Numerics.Quaternion.CreateFromYawPitchRoll(MathF.Atan2(f.x, f.z), -MathF.Asin(f.y), 0) };
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => new Quaternion { value = System.Numerics.Quaternion.Slerp(a.value, b.value, Math.Clamp(t, 0, 1)) };
	}

	public static class Mathf
	{
		public static float Abs(float f) => Math.Abs(f);
	}

	public static class Time
	{
		/// <summary>
		/// Fixed at 0.02 here, while in Unity it is the length of the last frame.
		/// </summary>
		public static float deltaTime = 0.02f;
	}

	/// <summary>The host sets the axes and the buttons pressed or released this frame.</summary>
	public static class Input
	{
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static readonly HashSet<string> buttonsDown = new HashSet<string>();

		public static readonly HashSet<string> buttonsUp = new HashSet<string>();

		/// <summary>
		/// An axis never set reads 0 here; Unity throws ArgumentException for an axis not set up in
		/// its input manager.
		/// </summary>
		public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);

		public static bool GetButtonDown(string buttonName) => buttonsDown.Contains(buttonName);

		public static bool GetButtonUp(string buttonName) => buttonsUp.Contains(buttonName);
	}
}
