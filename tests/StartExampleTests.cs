/*
 * Runs the game's program twice as a child dotnet process against one temporary data folder, first
 * with the test flags for 65 seconds and then plainly for 5, and compares the profiles each run
 * left on disk. Saved reads a folder's profile through the game's own loader, then restores the
 * in-process data folder and profile, so the shared test start is left as it was.
 */
using System;
using System.Diagnostics;
using System.IO;
using DataObject;
using UnityEngine;
using Xunit;

// The start example run twice, as a player starts the game twice: a start with the game's test flags, then a plain start.
public class StartExampleTests
{
	/// <summary>
	/// Returns the child's standard output; a nonzero exit fails the test with both streams in the
	/// message.
	/// </summary>
	static string Start(string data, params string[] flags)
	{
		var info = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true, RedirectStandardError = true };
		info.ArgumentList.Add(typeof(Program).Assembly.Location);
		info.ArgumentList.Add("--data");
		info.ArgumentList.Add(data);
		foreach (var flag in flags) info.ArgumentList.Add(flag);
		using (var process = Process.Start(info))
		{
			// Standard error is read asynchronously while standard output is read to its end, so a
			// child filling one pipe cannot stall waiting on the other.
			var error = process.StandardError.ReadToEndAsync();
			string output = process.StandardOutput.ReadToEnd();
			process.WaitForExit();
			Assert.True(process.ExitCode == 0, output + error.Result);
			return output;
		}
	}

	/// <summary>The profile the game's own loader finds in a data folder.</summary>
	static UserProfile Saved(string data)
	{
		string testData = Application.persistentDataPath;
		UserProfile live = StaticHelper.GetUserProfile();
		Application.SetDataFolder(data);
		try
		{
			// Fails if the loader finds no profile in the folder.
			Assert.True(StaticHelper.LoadUserProfile_Locally());
			return StaticHelper.GetUserProfile();
		}
		finally
		{
			Application.SetDataFolder(testData);
			StaticHelper.UpdateUserProfile(live);
		}
	}

	[Fact]
	public void PlainStartLoadsTheProfileThatTheTestStartSaved()
	{
		TestGame.Start();
		string data = Path.Combine(Path.GetTempPath(), "tower-start-" + Guid.NewGuid().ToString("N"));
		// Both runs share this folder: the first saves a profile, and the second must load that
		// one.
		Start(data, "--seconds", "65", "--isTesting", "--isSkipTutor", "--isMuchMoney");
		UserProfile first = Saved(data);

		string log = Start(data, "--seconds", "5");
		UserProfile second = Saved(data);

		// The plain start's log names the saved player, which ties the second run to the first
		// run's profile.
		Assert.Contains("name : " + first.getUserDisplayName(), log);
		Assert.DoesNotContain("Melsatix/WorldStarter", log);
		// The 5-second run leaves the id, coins, office level and room count as the first run
		// saved them.
		Assert.Equal((long)first.getUserGameID(), (long)second.getUserGameID());
		Assert.Equal((double)first.getUserCoins(), (double)second.getUserCoins());
		Assert.Equal((int)first.getUserOfficeLv(), (int)second.getUserOfficeLv());
		Assert.Equal(first.getUserShopRoomMap().Count, second.getUserShopRoomMap().Count);
	}
}
