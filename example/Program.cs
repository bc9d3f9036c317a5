// The host, in the engine's place: it builds the scene, starts the scripts and turns typed commands into clicks and frames.
using System.Collections;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public class Program
{
	public readonly GameObject scene = new GameObject("Scene");
	public readonly GameObject mainContainer = new GameObject("Container");
	readonly MonoBehaviour[] scripts;

	/// <summary>
	/// Container holds Grid, whose child "0" gets Frame, Text and Icon in that order; Start reads
	/// Text at child index 1 and Icon at index 2, so that order must stay.
	/// </summary>
	public Program()
	{
		GameObject main = Add("Main", scene);
		main.AddComponent<AudioSource>();
		Jsonstring jsonstring = main.AddComponent<Jsonstring>();
		// This order is the order in which Start and Update reach the scripts.
		scripts = new MonoBehaviour[] { jsonstring, main.AddComponent<SaveJson>() };
		jsonstring.mainContainer = mainContainer;
		mainContainer.transform.SetParent(scene.transform);
		GameObject app = Add("0", Add("Grid", mainContainer));
		app.transform.position = new Vector3(-460, 0, 0);
		// Starts disabled, and Command ignores clicks on a disabled button.
		app.AddComponent<Button>().enabled = false;
		Add("Frame", app);
		Add("Text", app).AddComponent<Text>();
		Add("Icon", app).AddComponent<Image>();
		Add("Privacy", scene).AddComponent<Button>().onClick.AddListener(jsonstring.BtnClick);
		Add("Play", scene).AddComponent<Button>().onClick.AddListener(jsonstring.Btnclk);
	}

	static GameObject Add(string name, GameObject parent)
	{
		GameObject child = new GameObject(name);
		child.transform.SetParent(parent.transform);
		return child;
	}

	public void Start()
	{
		foreach (MonoBehaviour script in scripts)
		{
			// Send finds only non-public instance methods; the loop drains the enumerator at once,
			// so yielded values such as WaitForSeconds cause no waiting.
			IEnumerator routine = (IEnumerator)Send(script, "Start");
			while (routine.MoveNext())
			{
			}
		}
		Transform grid = mainContainer.transform.GetChild(0);
		for (int i = 0; i < grid.childCount; i++)
		{
			Transform app = grid.GetChild(i);
			// With no sprite set, the ?. chain prints an empty width and height.
			Texture2D icon = app.GetChild(2).GetComponent<Image>().sprite?.texture;
			Console.WriteLine($"{app.gameObject.name} at ({app.position.x}, {app.position.y}): {app.GetChild(1).GetComponent<Text>().text}, icon {icon?.width}x{icon?.height}");
		}
	}

	/// <summary>
	/// "click NAME" invokes the first Button found under that name, if it is enabled; "mouse B N"
	/// holds button B through N Update frames and then releases it; any other first word does
	/// nothing.
	/// </summary>
	public void Command(string line)
	{
		string[] words = line.Split(' ');
		if (words[0] == "click")
		{
			Button button = Find(scene.transform, words[1]);
			if (button == null)
			{
				Console.WriteLine("No button " + words[1]);
			}
			else if (button.enabled)
			{
				button.onClick.Invoke();
			}
		}
		else if (words[0] == "mouse")
		{
			Input.mouseButton = int.Parse(words[1]);
			// With Time.deltaTime fixed at 1/60, "mouse 2 60" plays one second.
			for (int frame = 0; frame < int.Parse(words[2]); frame++)
			{
				foreach (MonoBehaviour script in scripts)
				{
					Send(script, "Update");
				}
			}
			Input.mouseButton = -1;
			Console.WriteLine("Container y " + mainContainer.transform.position.y);
		}
	}

	static object Send(MonoBehaviour script, string message) => script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(script, null);

	/// <summary>
	/// Depth-first: a child whose name matches but has no Button gives null, and the search moves
	/// on to that child's next sibling without entering it.
	/// </summary>
	static Button Find(Transform parent, string name)
	{
		for (int i = 0; i < parent.childCount; i++)
		{
			Transform child = parent.GetChild(i);
			Button button = child.gameObject.name == name ? child.GetComponent<Button>() : Find(child, name);
			if (button != null)
			{
				return button;
			}
		}
		return null;
	}

	static void Main()
	{
		Program program = new Program();
		program.Start();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			program.Command(line);
		}
		// Waits for calls started by MonoBehaviour.Invoke, so delayed work still runs after input
		// ends.
		Task.WaitAll(MonoBehaviour.invoked.ToArray());
	}
}
