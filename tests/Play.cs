using System;
using System.IO;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts a scene of the start with saved settings, as a player would find it.</summary>
static class Play
{
	public static StringWriter Output;

	public static void Scene(string name, params (string key, object value)[] prefs)
	{
		Engine.Reset();
		Scenes.Register();
		foreach (var (key, value) in prefs)
			if (value is float f) PlayerPrefs.SetFloat(key, f);
			else PlayerPrefs.SetInt(key, (int)value);
		Console.SetOut(Output = new StringWriter());
		Engine.Load(Array.IndexOf(Scenes.Names, name));
		Engine.Frames(1);
	}

	public static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
	public static GameUI UI => GameUI.instanceGameUI;
	public static GameObject Plane => UI.GetCurrentVehicle();

	/// <summary>Puts the plane at a place and plays a frame, as flying into it does.</summary>
	public static void FlyTo(Vector3 place)
	{
		Plane.transform.position = place;
		Engine.Frames(1);
	}

	public static void Until(Func<bool> done, int limit = 2000)
	{
		for (int i = 0; i < limit && !done(); i++) Engine.Frames(1);
	}
}
