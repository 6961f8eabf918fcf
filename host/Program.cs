// The start example: does what Unity does when it starts the game, and nothing more. It creates the
// main scene's behaviours (each on its own object, as the scene holds them), sets the inspector flags
// given on the command line, wakes them, runs the engine stand-in's frames for the given seconds and
// quits as Unity does (OnApplicationQuit).
//
//   dotnet run --project host -- [--data DIR] [--seconds N] [--isTesting] [--isSkipTutor] [--isMuchMoney] ...
using System;
using System.Collections.Generic;
using System.Globalization;
using AssemblyCSharp;
using UnityEngine;

public static class Program
{
	/// <summary>The main scene's behaviours that the start reaches, GameStartUpManager first (it wakes first in the scene).</summary>
	static readonly Type[] Scene =
	{
		typeof(GameStartUpManager), typeof(SaveDataManager), typeof(TowerFloorScript), typeof(EntranceScript), typeof(SmallUIScript),
		typeof(SoundFXManager), typeof(ChanceBoxScripts), typeof(StandingQuestionManager), typeof(TowerOpening), typeof(MainDoorTitle),
		typeof(DataRestoreScript), typeof(AutoMapMover), typeof(ZoomUIScript), typeof(BackViewScript), typeof(ConveyorManager),
		typeof(FacilityOpenScript), typeof(NextBuildingScript), typeof(SpriteChooserHelper), typeof(IconEmitter), typeof(BigUIScript),
		typeof(UIDragDetector), typeof(LeftSideButtonManager), typeof(RightSideButtonManager), typeof(FloorHRScript), typeof(FBbookManager),
		typeof(LogisticsWalkingScript), typeof(TruckInventory), typeof(TheMenuScript), typeof(NotificationCaller), typeof(LowMenuScript),
		typeof(SpinBoardButton), typeof(GuideMissionManager), typeof(ProgressMissionManager), typeof(AchievementCheckManager),
		typeof(ManagerTutor), typeof(ResourcLabel), typeof(EmptyLandManager), typeof(newsBarII), typeof(BottomNotice),
		typeof(QuestionManager), typeof(RandomDropBoxScript),
	};

	public static int Main(string[] args)
	{
		string data = "GameData";
		float seconds = 70f, dt = 0.1f;
		var flags = new List<string>();
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--data") data = args[++i];
			else if (args[i] == "--seconds") seconds = float.Parse(args[++i], CultureInfo.InvariantCulture);
			else if (args[i] == "--dt") dt = float.Parse(args[++i], CultureInfo.InvariantCulture);
			else if (args[i].StartsWith("--")) flags.Add(args[i].Substring(2));
		}
		Application.SetDataFolder(data);

		// The scene loads: every object exists before the first Awake.
		var objects = new List<GameObject>();
		foreach (var type in Scene)
		{
			var go = new GameObject(type.Name);
			go.SetActive(false);
			// The map mover sits on the scene's main camera.
			if (type == typeof(AutoMapMover)) { go.tag = "MainCamera"; go.AddComponent<Camera>(); }
			var component = go.AddComponent(type);
			if (component is GameStartUpManager manager)
				foreach (var flag in flags)
				{
					var field = typeof(GameStartUpManager).GetField(flag);
					if (field == null || field.FieldType != typeof(bool)) { Console.Error.WriteLine("unknown flag --" + flag); return 2; }
					field.SetValue(manager, true);
				}
			objects.Add(go);
		}
		foreach (var go in objects) go.SetActive(true);

		EngineLoop.Run(seconds, dt);
		EngineLoop.Quit();
		return 0;
	}
}
