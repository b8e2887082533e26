using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: does the engine's part. Loads the scene named by the argument (default Menu), plays
/// one frame, then reads commands from standard input until its end or `quit`.
/// </summary>
public static class Program
{
	public static void Main(string[] args)
	{
		Scenes.Register();
		int scene = Array.IndexOf(Scenes.Names, args.Length > 0 ? args[0] : "Menu");
		if (scene < 0)
		{
			Console.WriteLine("Scenes: " + string.Join(", ", Scenes.Names));
			return;
		}
		Engine.Load(scene);
		Engine.Frames(1);
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
		{
			try
			{
				Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
			}
			catch (Exception e)
			{
				Console.WriteLine("Bad command: " + line + " (" + e.Message + ")");
			}
		}
	}

	static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

	static void Run(string[] w)
	{
		switch (w.Length == 0 ? "" : w[0])
		{
			case "": break;
			case "frames": Engine.Frames(int.Parse(w[1])); break;
			case "call": Call(w[1].Split('.'), w.Skip(2).ToArray()); break;
			case "key": Input.SetKey(Enum.Parse<KeyCode>(w[1]), w[2] == "on"); break;
			case "axis": Input.SetAxis(w[1], Number(w[2])); break;
			case "button": Input.SetButton(w[1], w[2] == "on"); break;
			case "gizmos": Engine.DrawGizmos().ForEach(Console.WriteLine); break;
			case "show": Show(); break;
			default: Console.WriteLine("Commands: frames N, call TYPE.METHOD [ARG ...], key KEYCODE on|off, axis NAME VALUE, button NAME on|off, gizmos, show, quit"); break;
		}
	}

	/// <summary>What a button, toggle or touch stick does: calls the method on the first active
	/// TYPE. A toggle passed by name is flipped first, as a press flips it.</summary>
	static void Call(string[] typeAndMethod, string[] args)
	{
		Type type = typeof(GameUI).Assembly.GetType(typeAndMethod[0]);
		Component target = Engine.ActiveObjects().Select(g => g.GetComponent(type)).First(c => c != null);
		MethodInfo method = type.GetMethods().First(m => m.Name == typeAndMethod[1] && m.GetParameters().Length == args.Length);
		object[] values = method.GetParameters().Select((p, i) => Arg(args[i], p.ParameterType)).ToArray();
		method.Invoke(target, values);
		Engine.LoadPending();
	}

	static object Arg(string s, Type type)
	{
		if (type == typeof(Vector2))
		{
			string[] xy = s.Split(',');
			return new Vector2(Number(xy[0]), Number(xy[1]));
		}
		if (!typeof(Component).IsAssignableFrom(type)) return Convert.ChangeType(s, type, CultureInfo.InvariantCulture);
		Component c = GameObject.Find(s).GetComponent(type);
		if (c is Toggle toggle) toggle.isOn = !toggle.isOn;
		return c;
	}

	/// <summary>Prints the screen: each active Text, Image, Button and Toggle.</summary>
	static void Show()
	{
		Console.WriteLine("Scene: " + Engine.sceneName);
		foreach (GameObject g in Engine.ActiveObjects())
		{
			if (g.GetComponent<Text>() is Text text && text.enabled) Console.WriteLine(g.name + ": " + text.text.Replace("\n", "\\n"));
			if (g.GetComponent<Image>() is Image image && image.enabled) Console.WriteLine(g.name + ": " + image.color);
			if (g.GetComponent<Button>() != null) Console.WriteLine(g.name);
			if (g.GetComponent<Toggle>() is Toggle toggle) Console.WriteLine(g.name + ": " + (toggle.isOn ? "on" : "off"));
		}
	}
}
