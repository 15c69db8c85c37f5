using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>A game started as `dotnet run --project host` starts it, in a save folder of its own.</summary>
public class Session : IDisposable
{
	public readonly string Dir = Path.Combine(Path.GetTempPath(), "kana-test-" + Guid.NewGuid().ToString("N"));
	readonly TextWriter mConsole = Console.Out;
	readonly StringWriter mOut = new StringWriter();
	readonly Player mPlayer = new Player();
	int mRead;

	public Session(bool settle = true)
	{
		Environment.SetEnvironmentVariable(PlayerPrefs.FolderVariable, Dir);
		Console.SetOut(mOut);
		Player.Boot();
		if (settle) Run("wait 0.5");
	}

	/// <summary>Carries out the commands, a frame after each, and returns what they printed; fails when a script threw.</summary>
	public string Run(params string[] commands)
	{
		foreach (string command in commands)
		{
			mPlayer.Execute(command);
			Engine.Frame();
			Assert.Empty(Engine.Errors);
		}
		string all = mOut.ToString();
		string printed = all.Substring(mRead);
		mRead = all.Length;
		return printed;
	}

	public GameObject Find(string path) { return Player.Find(path); }
	public string Text(string path) { return Find(path).GetComponent<UILabel>().text; }
	public bool Shown(string path) { return Find(path) != null; }

	/// <summary>A new player named by the test, at home with the first pet.</summary>
	public Session NewPlayer(string name = "小明")
	{
		Run("click UI/StartMenu/Start", "type UI/CreatePlayer/Name " + name, "click UI/CreatePlayer/Confirm");
		return this;
	}

	/// <summary>Quits and starts the game again on the same save.</summary>
	public void Restart()
	{
		Player.Boot();
		Run("wait 0.5");
	}

	public void Dispose()
	{
		Engine.Reset();
		Console.SetOut(mConsole);
		if (Directory.Exists(Dir)) Directory.Delete(Dir, true);
	}
}
