// Example of the network client (job J14) under the engine stand-in: GameController.init(account, password), then
// game_loop() every frame, through the login, character and game servers of stubs/GameServer (start it first),
// asking what the character and buildings screens ask, then printing what landed in PlayerPrefs.
//   dotnet run --project examples/NetworkExample [-- ACCOUNT PASSWORD]      (default: knight sword)
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using GameCtrl;
using NetCtrlBase;
using UnityEngine;
using UnityEngine.Host;

namespace NetworkExample
{
	public static class Program
	{
		static GameController game;

		public static int Main(string[] args)
		{
			if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("PLAYERPREFS_FILE")))
			{
				string prefs = Path.Combine(Path.GetTempPath(), "network-example-prefs.txt");
				File.Delete(prefs);
				Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
			}
			Engine.Reset();
			Engine.SceneBuilder = Player.Scenes.Build;
			Engine.SceneNames = Player.Scenes.Names;

			game = new GameController();
			game.init(args.Length > 0 ? args[0] : "knight", args.Length > 1 ? args[1] : "sword");
			NetCtrlAll net = GameController.myNet;

			// login server, then character server
			if (!Until("the character server", () => Application.loadedLevelName == "CharacterSceen" && net.CS.m_State == NetCtrlDEFINE.S_STATE_OTHER_LOGIN
				|| net.LS.m_State == (uint)NC_STATE.NC_STATE_NET_ERROR))
				return 1;
			if (net.LS.m_State == (uint)NC_STATE.NC_STATE_NET_ERROR)
			{
				Console.WriteLine("== refused by the login server: the Login- line above gives its reason");
				return 2;
			}

			// character: get it (385), save it back (386; with none yet, the defaults CharacterS wrote), then the game server (388)
			CharacterS character = game.Character;
			uint waiting = (uint)CharacterS.CHARACTERS_STATE.CHARACTERS_STATE_INIT;
			character.flags_ = waiting;
			character.SendToGetCharacterDataTest();
			if (!Until("the character (385)", () => character.flags_ != waiting)) return 1;
			character.flags_ = waiting;
			character.SendToSetCharacterData();
			if (!Until("the character saved (386)", () => character.flags_ != waiting)) return 1;
			character.SendToEnterGame();
			if (!Until("the game server", () => Application.loadedLevelName == "BuildingsSceen")) return 1;

			// buildings
			BuildingsS buildings = game.Buildings;
			uint player = net.LS.PLUniID;
			if (!Ask("all buildings (513)", "MyQueryAllBuildInfoState", () => buildings.SendToQueryAllBuildInfoData(player))
				|| !Ask("building 1 (514)", "MyQuerySingleBuildInfoState", () => buildings.SendToQuerySingleBuildInfoData(player, 1, 2, 3))
				|| !Ask("magic tree (515)", "MyTreeState", () => buildings.SendToQueryTreeData(1, 1))
				|| !Ask("producer (516)", "MyProducerState", () => buildings.SendToQueryProducerData(1, 2))
				|| !Ask("training (517)", "MyTrainingState", () => buildings.SendToQueryTrainingData(1, 1))
				|| !Ask("stock (519)", "MyStockState", () => buildings.SendToQueryStockData(1, 1))
				|| !Ask("magic tree upgrade (521)", "MyTreeUPGState", () => buildings.SendToUPGradeTreeData())
				|| !Ask("production upgrade (522)", "MyProductionUPGState", () => buildings.SendToUPGradeProductionData()))
				return 1;

			Console.WriteLine("== PlayerPrefs (" + PlayerPrefs.FilePath + ")");
			Ints("MyChCareerIdx", "MyChHeadIdx", "MyChBodyIdx", "MyChWeaponIdx", "MyChShieldIdx");
			Ints("MyPLUniID", "MyQueryFmBuildingNo", "MyQueryBuildings", "MyAllBuildings");
			Arrays("MyAllBuildings", "MyQueryBuildingBuildType", "MyQueryBuildingUniID", "MyQueryBuildingCellPosX", "MyQueryBuildingCellPosY",
				"MyQueryBuildingcxCell", "MyQueryBuildingcyCell", "MyQueryBuildingBuildState", "MyQueryBuildingLevel",
				"MyQueryBuildingBuildDirection", "MyQueryBuildingTime2Built", "MyQueryBuildingTime2Producted");
			Ints("MyQuerySingleBuildInfoUniID", "MyQuerySingleBuildInfoCellPosX", "MyQuerySingleBuildInfoCellPosY", "MyQuerySingleBuildInfoLevel");
			Ints("MyTreeCxCell", "MyTreeCyCell", "MyTreeUGCoins", "MyTreeUGSupplies", "MyTreeUGTime", "MyTreeItems");
			Arrays("MyTreeItems", "MyTreeItemName", "MyTreeItemID", "MyTreeItemProducedFruits", "MyTreeItemNeedSupplies", "MyTreeItemNeedTimes");
			Ints("MyProducerUGCoins", "MyProducerItems");
			Arrays("MyProducerItems", "MyProducerItemName", "MyProducerItemSupplies", "MyProducerItemNeededCoins");
			Ints("MyTrainingMaxSoliders", "MyTrainingItems");
			Arrays("MyTrainingItems", "MyTrainingItemName", "MyTrainingItemProducedSoliders", "MyTrainingItemNeededCoins");
			Ints("MyStockMaxStocks", "MyStockID");
			Console.WriteLine("  MyStockName = " + PlayerPrefs.GetString("MyStockName"));
			Ints("MyCurCoins", "MyCurSupplies");
			GameController.CloseConnect();
			return 0;
		}

		/// <summary>Runs game_loop and a frame until the condition holds, at most 10 seconds.</summary>
		static bool Until(string what, Func<bool> done)
		{
			Stopwatch clock = Stopwatch.StartNew();
			while (clock.Elapsed.TotalSeconds < 10)
			{
				game.game_loop();
				Engine.Frame();
				if (done()) return true;
				Thread.Sleep(5);
			}
			Console.WriteLine("== no answer: " + what);
			return false;
		}

		/// <summary>Sends a building query and waits for BuildingsS to store its State key (-1 until then).</summary>
		static bool Ask(string what, string stateKey, Action send)
		{
			PlayerPrefs.SetInt(stateKey, -1);
			send();
			return Until(what, () => PlayerPrefs.GetInt(stateKey) != -1);
		}

		static void Ints(params string[] keys)
		{
			foreach (string k in keys) Console.WriteLine("  " + k + " = " + PlayerPrefs.GetInt(k));
		}

		/// <summary>The first (count key) entries of each array: BuildingsS keeps the longer arrays of earlier data.</summary>
		static void Arrays(string countKey, params string[] keys)
		{
			int n = PlayerPrefs.GetInt(countKey);
			foreach (string k in keys)
				Console.WriteLine("  " + k + " = [" + (k.EndsWith("Name") ? string.Join(", ", PlayerPrefsX.GetStringArray(k).Take(n)) : string.Join(", ", PlayerPrefsX.GetIntArray(k).Take(n))) + "]");
		}
	}
}
