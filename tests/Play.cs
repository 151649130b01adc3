using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A game started by the host on a fresh save file, driven with the host's own commands.
/// </summary>
public sealed class Play : IDisposable
{
	public readonly StringWriter output = new StringWriter();
	public readonly string prefs;
	public Host host;
	public readonly System.Text.StringBuilder transcript = new System.Text.StringBuilder();

	public Play(string prefsFile = null)
	{
		prefs = prefsFile ?? Path.GetTempFileName();
		if (prefsFile == null) File.Delete(prefs);
		host = new Host(output, prefs);
	}

	public string run(params string[] lines)
	{
		output.GetStringBuilder().Clear();
		foreach (string line in lines) host.execute(line);
		transcript.Append(output);
		return output.ToString();
	}

	/// <summary>
	/// Boots to the main menu.
	/// </summary>
	public Play menu()
	{
		run("wait 15");
		Assert.Equal("MainMenu", Application.loadedLevelName);
		return this;
	}

	public static T get<T>(string name) where T : Component
	{
		return Host.find(name, false).GetComponent<T>();
	}

	public void Dispose()
	{
		File.Delete(prefs);
	}
}
