using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

// Starts the game in this process as the example does. Start() is a fresh start of the app: the stand-in drops every
// object and the game's static fields go back to their values at load; the saves on disk stay.
public static class TestGame
{
	private static List<(FieldInfo field, object value)> sStatics;

	public static string NewSave()
	{
		string dir = Path.Combine(Path.GetTempPath(), "zombie-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dir);
		return dir;
	}

	public static void Start(string scene = "Menu", int seed = 1)
	{
		Host.Reset();
		ResetStatics();
		UnityEngine.Random.InitState(seed);
		Host.ScenesPath = Path.Combine(AppContext.BaseDirectory, "Scenes");
		Host.LoadScene(scene);
	}

	private static void ResetStatics()
	{
		var types = typeof(ChargeData).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition).ToList();
		if (sStatics == null)
		{
			foreach (Type t in types)
				RuntimeHelpers.RunClassConstructor(t.TypeHandle);
			sStatics = types.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				.Where(f => !f.IsLiteral && !f.IsInitOnly)
				.Select(f => (f, Copy(f.GetValue(null)))).ToList();
		}
		foreach (var (field, value) in sStatics)
			field.SetValue(null, Copy(value));
	}

	private static object Copy(object value)
	{
		if (value is Array a)
			return a.Clone();
		if (value is IList || value is IDictionary)
			return Activator.CreateInstance(value.GetType(), value);
		return value;
	}
}
