// Stand-in for the Unity engine: the members that src/ and the host in example/ call. A browser, a speaker and
// other scenes are lines printed to the console.
using System.Buffers.Binary;
using System.Reflection;
using System.Text;
using UnityEngine.Events;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		public static GameObject Instantiate(GameObject original) => original.Copy();
	}

	public class GameObject : Object
	{
		List<Component> components = new List<Component>();
		internal List<GameObject> children = new List<GameObject>();
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<RectTransform>();
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		internal GameObject Copy()
		{
			GameObject copy = (GameObject)MemberwiseClone();
			copy.components = components.Select(c => c.CopyTo(copy)).ToList();
			copy.transform = copy.GetComponent<Transform>();
			copy.children = children.Select(c => c.Copy()).ToList();
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() => gameObject.GetComponent<T>();

		internal virtual Component CopyTo(GameObject owner)
		{
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		// What Invoke has started, for the host to wait for.
		public static readonly List<Task> invoked = new List<Task>();

		public void Invoke(string methodName, float time)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			invoked.Add(Task.Delay(TimeSpan.FromSeconds(time)).ContinueWith(_ => method.Invoke(this, null)));
		}
	}

	public class AudioSource : Behaviour
	{
		public void Play() => Console.WriteLine("AudioSource.Play");
	}

	// position, localPosition and anchoredPosition are one value: the scene puts anchors and parents at the origin.
	public class Transform : Component
	{
		public Vector3 position;

		public Vector3 localPosition { get => position; set => position = value; }

		public int childCount => gameObject.children.Count;
		public Transform GetChild(int index) => gameObject.children[index].transform;

		// Nothing here moves an object that already has a parent.
		public void SetParent(Transform parent) => parent.gameObject.children.Add(gameObject);
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;

		public Vector2 anchoredPosition { get => position; set => position = value; }
	}

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) => (this.x, this.y) = (x, y);
		public static Vector2 one => new Vector2(1, 1);
		public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);

		public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
		{
			float dx = target.x - current.x;
			float dy = target.y - current.y;
			float distance = MathF.Sqrt(dx * dx + dy * dy);
			if (distance <= maxDistanceDelta)
			{
				return target;
			}
			return new Vector2(current.x + dx / distance * maxDistanceDelta, current.y + dy / distance * maxDistanceDelta);
		}

		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
	}

	public struct Rect
	{
		public Rect(float x, float y, float width, float height)
		{
		}
	}

	public class Texture2D : Object
	{
		public int width, height;
		public Texture2D(int width, int height) => (this.width, this.height) = (width, height);
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture };
	}

	public class TextAsset : Object
	{
	}

	public class WaitForSeconds
	{
		public WaitForSeconds(float seconds)
		{
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine(message);
	}

	public static class Application
	{
		public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
	}

	public static class Screen
	{
		public static int width => 1280;
		public static int height => 720;
	}

	public static class Time
	{
		public static float deltaTime => 1f / 60;
	}

	public static class Input
	{
		// The mouse button that the host holds down, -1 for none.
		public static int mouseButton = -1;
		public static bool GetMouseButton(int button) => button == mouseButton;
	}

	// Kept in a file in the working folder, to last from one run to the next; a key's last line holds its value.
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		public static string GetString(string key) => File.Exists(file) ? File.ReadLines(file).Where(l => l.StartsWith(key + "=")).Select(l => l.Substring(key.Length + 1)).LastOrDefault() ?? "" : "";
		public static void SetString(string key, string value) => File.AppendAllLines(file, new[] { key + "=" + value });
	}

	public class WWWForm
	{
		List<string> fields = new List<string>();
		public void AddField(string fieldName, string value) => fields.Add(fieldName + "=" + value);
		public override string ToString() => string.Join("&", fields);
	}

	// A URL answers with the file stubs/web/HOST/PATH beside the program; with no such file, text stays empty and error is set.
	public class WWW
	{
		public string text = "";
		byte[] bytes;
		public string error => bytes == null ? "Not Found" : null;

		public WWW(string url) : this(url, null)
		{
		}

		public WWW(string url, WWWForm form)
		{
			if (form != null)
			{
				Console.WriteLine("POST " + url + " " + form);
			}
			Uri uri = new Uri(url);
			string path = Path.Combine(AppContext.BaseDirectory, "stubs", "web", uri.Host + uri.AbsolutePath);
			if (File.Exists(path))
			{
				bytes = File.ReadAllBytes(path);
				text = Encoding.UTF8.GetString(bytes);
			}
		}

		// A PNG's width and height stand at bytes 16 and 20 of its header.
		public void LoadImageIntoTexture(Texture2D texture)
		{
			texture.width = BinaryPrimitives.ReadInt32BigEndian(bytes.AsSpan(16));
			texture.height = BinaryPrimitives.ReadInt32BigEndian(bytes.AsSpan(20));
		}

		public void Dispose() => bytes = null;
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		UnityAction calls;
		public void AddListener(UnityAction call) => calls += call;
		public void Invoke() => calls?.Invoke();
	}
}

namespace UnityEngine.UI
{
	public class Button : Behaviour
	{
		public UnityEvent onClick = new UnityEvent();

		// As in Unity, a copy keeps no listener added at run time.
		internal override Component CopyTo(GameObject owner)
		{
			Button copy = (Button)base.CopyTo(owner);
			copy.onClick = new UnityEvent();
			return copy;
		}
	}

	public class Text : Component
	{
		public string text;
	}

	public class Image : Component
	{
		public Sprite sprite;
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) => Console.WriteLine("LoadScene " + sceneName);
	}
}
