// Stand-in for the Unity engine: what src/, the example and the tests use, done plainly in process.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static readonly List<Object> s_Objects = new();
		public Object() { s_Objects.Add(this); }
		/// <summary>
		/// Only a null check here; in Unity a destroyed object also converts to false.
		/// </summary>
		public static implicit operator bool(Object o) => o is not null;
		public static T FindObjectOfType<T>() where T : Object => s_Objects.OfType<T>().FirstOrDefault();
		public static T[] FindObjectsOfType<T>() where T : Object => s_Objects.OfType<T>().ToArray();
	}

	public class GameObject : Object
	{
		readonly List<Component> m_Components = new();
		public bool activeSelf = true;
		/// <summary>
		/// The name is dropped, and the Transform is only created on first use of transform, while
		/// Unity names the object and gives it a Transform at once.
		/// </summary>
		public GameObject(string name) { }
		public Transform transform => GetComponent<Transform>() ?? AddComponent<Transform>();
		public T GetComponent<T>() => m_Components.OfType<T>().FirstOrDefault();
		public void SetActive(bool value) => activeSelf = value;

		public T AddComponent<T>() where T : Component, new()
		{
			var component = new T { gameObject = this };
			m_Components.Add(component);
			Send(component, "Awake");
			return component;
		}

		/// <summary>
		/// A component without the method is skipped silently; Unity's SendMessage by default logs
		/// an error when no component receives it.
		/// </summary>
		public void SendMessage(string methodName)
		{
			foreach (var component in m_Components.ToArray())
				Send(component, methodName);
		}

		static void Send(Component c, string methodName) =>
			c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, null);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class MonoBehaviour : Component { }
	public class Renderer : Component { public Material sharedMaterial; }

	public class Transform : Component
	{
		public Transform parent;
		public Vector3 position, forward = new(0, 0, 1);
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta, pivot = new(0.5f, 0.5f);
		public Rect rect => new(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y);
	}

	public static class RectTransformUtility
	{
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			localPoint = new(screenPoint.x - rect.position.x, screenPoint.y - rect.position.y);
			return true;
		}
	}

	public class Camera : Component
	{
		public static Camera current { get; private set; }
		public RenderTexture targetTexture;

		/// <summary>
		/// Every registered renderer gets OnWillRenderObject here, visible or not, while Unity
		/// calls it only for renderers the camera sees.
		/// </summary>
		public void Render()
		{
			var previous = current;
			current = this;
			foreach (var renderer in FindObjectsOfType<Renderer>())
				renderer.gameObject.SendMessage("OnWillRenderObject");
			current = previous;
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> m_Properties = new();
		public void SetVector(string name, Vector3 value) => m_Properties[name] = value;
		public void SetTexture(string name, Texture value) => m_Properties[name] = value;
		public Vector3 GetVector(string name) => (Vector3)m_Properties[name];
		public Texture GetTexture(string name) => (Texture)m_Properties[name];
	}

	public class Texture : Object { public int width, height; }

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) { (this.width, this.height) = (width, height); }
	}

	public class Texture2D : Texture
	{
		readonly Color32[] m_Pixels;
		bool m_Readable = true;
		public Texture2D(int width, int height) { (this.width, this.height, m_Pixels) = (width, height, new Color32[width * height]); }
		public void SetPixels32(Color32[] colors) => colors.CopyTo(Pixels(), 0);
		public Color32[] GetPixels32() => (Color32[])Pixels().Clone();
		public void Apply(bool updateMipmaps, bool makeNoLongerReadable) => m_Readable &= !makeNoLongerReadable;
		Color32[] Pixels() => m_Readable ? m_Pixels : throw new UnityException("Texture is not readable.");

		// Blends the four pixels whose centres lie nearest; the edges clamp.
		public Color GetPixelBilinear(float u, float v)
		{
			float x = u * width - 0.5f, y = v * height - 0.5f;
			int x0 = (int)Math.Floor(x), y0 = (int)Math.Floor(y);
			var c = new Color();
			for (int i = 0; i < 4; i++)
			{
				var p = Pixels()[Math.Clamp(y0 + i / 2, 0, height - 1) * width + Math.Clamp(x0 + i % 2, 0, width - 1)];
				float w = (1 - Math.Abs(x - x0 - i % 2)) * (1 - Math.Abs(y - y0 - i / 2)) / 255f;
				(c.r, c.g, c.b, c.a) = (c.r + p.r * w, c.g + p.g * w, c.b + p.b * w, c.a + p.a * w);
			}
			return c;
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect rect;
	}

	public struct Color { public float r, g, b, a; }
	public struct Color32 { public byte r, g, b, a; }

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { (this.x, this.y) = (x, y); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public override string ToString() => $"({x}, {y}, {z})";
		public Vector3(float x, float y, float z) { (this.x, this.y, this.z) = (x, y, z); }
		public static Vector3 up => new(0, 1, 0);
		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(float d, Vector3 a) => new(d * a.x, d * a.y, d * a.z);
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { (this.x, this.y, this.width, this.height) = (x, y, width, height); }
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> s_Values = new();
		public static bool HasKey(string key) => s_Values.ContainsKey(key);
		/// <summary>
		/// A missing key throws KeyNotFoundException here; Unity returns an empty string.
		/// </summary>
		public static string GetString(string key) => s_Values[key];
		public static void SetString(string key, string value) => s_Values[key] = value;
		public static void DeleteKey(string key) => s_Values.Remove(key);
	}

	public static class Debug { public static void LogError(object message) => Console.Error.WriteLine(message); }
	public class UnityException : Exception { public UnityException(string message) : base(message) { } }
	public interface ICanvasRaycastFilter { bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera); }
	public class RequireComponent : Attribute { public RequireComponent(Type requiredComponent) { } }
	public class ExecuteInEditMode : Attribute { }
}

namespace UnityEngine.UI
{
	public class Image : MonoBehaviour
	{
		public Sprite sprite;
		public RectTransform rectTransform => GetComponent<RectTransform>();
	}

	public class Button : MonoBehaviour { public bool interactable = true; }
	public class Text : MonoBehaviour { public string text; }
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : MonoBehaviour { }
	public class StandaloneInputModule : MonoBehaviour { public bool forceModuleActive; }
}
