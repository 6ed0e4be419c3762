/*
 * Runs the client's network layer against servers started in this process, and the packet codec
 * over a loopback socket pair. StartServers resets the engine and builds fresh servers and a new
 * NetCtrlAll for GameController. Until pumps the game loop and engine frames until a condition
 * holds, failing after ten seconds. The tests follow a login through the character scene to the
 * buildings scene, a refused password with the login server read from a list file, and a data
 * packet and an empty system packet sent and parsed back.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using GameCtrl;
using GameServer;
using NetBase;
using NetCtrlBase;
using UnityEngine;
using UnityEngine.Host;
using Xunit;

namespace Game.Tests
{
	/// <summary>The network client (J14) against the stand-in servers, started in-process (login server on the client's port 35163).</summary>
	public class NetworkTests : SceneTest, IDisposable
	{
		Servers servers;
		GameController game;

		void StartServers()
		{
			Engine.Reset();
			Engine.SceneBuilder = Player.Scenes.Build;
			Engine.SceneNames = Player.Scenes.Names;
			servers = new Servers(0, 0) { Log = s => { } };
			servers.Start();
			GameController.myNet = new NetCtrlAll();
			game = new GameController();
		}

		/// <summary>
		/// The class lists IDisposable again, so xUnit's Dispose call maps to this method; it stops
		/// the servers, then runs the base cleanup.
		/// </summary>
		public new void Dispose()
		{
			servers?.Dispose();
			base.Dispose();
		}

		void Until(Func<bool> done)
		{
			Stopwatch clock = Stopwatch.StartNew();
			while (!done())
			{
				// Each pass runs one game loop and one engine frame, then sleeps 2 ms before
				// checking again.
				Assert.True(clock.Elapsed.TotalSeconds < 10, "no answer in 10 s");
				game.game_loop();
				Engine.Frame();
				Thread.Sleep(2);
			}
		}

		[Fact]
		public void TheLoginChainReachesTheGameServerAndItsRepliesLandInPlayerPrefs()
		{
			StartServers();
			NetCtrlAll net = GameController.myNet;
			game.init("knight", "sword");
			// Waits for both the scene change and the character server link's state, since either
			// can come first.
			Until(() => Application.loadedLevelName == "CharacterSceen" && net.CS.m_State == NetCtrlDEFINE.S_STATE_OTHER_LOGIN);

			game.Character.SendToGetCharacterDataTest();
			// MyChWeaponIdx reaching 4 shows that the character data reply has been stored.
			Until(() => PlayerPrefs.GetInt("MyChWeaponIdx") == 4);
			game.Character.SendToEnterGame();
			Until(() => Application.loadedLevelName == "BuildingsSceen");
			Assert.Equal(NetCtrlDEFINE.GNET_STATE_WAIT_LOGIN, net.m_State);

			game.Buildings.SendToQueryTreeData(1, 1);
			Until(() => PlayerPrefs.GetInt("MyTreeState") == 1);
			Assert.Equal(3, PlayerPrefs.GetInt("MyTreeItems"));
			Assert.Equal(new[] { "Apple", "Pear", "Golden apple" }, PlayerPrefsX.GetStringArray("MyTreeItemName")[..3]);

			// a message of the character server seen in the buildings scene leaves its own queue
			net.CS.ProceBufferQueueList.Add(new CtrlBuffer(2, 387, 0, null));
			// One game loop pass is enough to empty that queue.
			game.game_loop();
			Assert.Empty(net.CS.ProceBufferQueueList);
		}

		[Theory]
		[InlineData("\n")]
		[InlineData("\r\n")]		// a server list saved with Windows line ends
		public void AWrongPasswordGetsTheLoginServersReason(string lineEnd)
		{
			string resources = Directory.CreateTempSubdirectory().FullName;
			Directory.CreateDirectory(Path.Combine(resources, "Conf"));
			// The file has a comment line and one address, so the loader has to skip the comment
			// and accept either line end.
			File.WriteAllText(Path.Combine(resources, "Conf", "FrontServerList.txt"), "// login server" + lineEnd + "127.0.0.1" + lineEnd);
			Environment.SetEnvironmentVariable("RESOURCES_DIR", resources);
			try
			{
				StartServers();
				game.init("knight", "shield");
				Until(() => GameController.myNet.LS.m_State == (uint)NC_STATE.NC_STATE_NET_ERROR);
			}
			finally
			{
				Environment.SetEnvironmentVariable("RESOURCES_DIR", null);
				Directory.Delete(resources, true);
			}
			Assert.Contains("Login-密碼錯誤", Log);		// LoginS: reason 2, wrong password
			Assert.Equal(NetCtrlDEFINE.S_STATE_INIT, GameController.myNet.CS.m_State);
			Assert.NotEqual("CharacterSceen", Application.loadedLevelName);
		}

		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void APacketAndAnEmptyOneGoOutAndComeBackWhole(bool enciphered)
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			Connector sender = new Connector(), receiver = new Connector();
			if (enciphered) { sender.SetKey(Link.Key); receiver.SetKey(Link.Key); }
			sender.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
			using Socket far = listener.AcceptSocket();
			listener.Stop();

			byte[] body = { 1, 2, 3, 250, 0, 7 };
			sender.SendData(384, (byte[])body.Clone(), body.Length);
			sender.SendSysData(0);
			// Each packet is an 8-byte header followed by its body, so the data packet takes 8
			// plus 6 bytes and the empty system packet takes 8.
			byte[] wire = new byte[8 + body.Length + 8];
			far.ReceiveTimeout = 5000;
			for (int n = 0; n < wire.Length; ) n += far.Receive(wire, n, wire.Length - n, SocketFlags.None);
			// the far end closes: the link reads as closed, and closing it again is harmless
			far.Close();
			Thread.Sleep(300);
			Assert.False(sender.IsConnect);
			sender.CloseConnect();
			// When enciphered, the body bytes on the wire differ from the plain body; when not,
			// they match.
			Assert.Equal(!enciphered, new ArraySegment<byte>(wire, 8, body.Length).SequenceEqual(body));

			// The captured wire bytes are handed to the receiver as one chunk, and two analyze
			// passes give the two messages.
			receiver.packetdata.copyPacketData(wire.Length, wire);
			new Connector();		// another link's buffer leaves this one's data alone
			receiver.ProcePacketDataQueueList.Add(new PacketDataStruct(0, wire.Length));
			receiver.RunAnalyzePacketData();
			receiver.RunAnalyzePacketData();
			// Two messages are queued; the first is type 2, id 384, carrying the body.
			Assert.Equal(2, receiver.IsMessageBuffer());
			Assert.Equal(2, receiver.GetMessageBufferCommandType());
			Assert.Equal(384, receiver.GetMessageBufferCommandID());
			Assert.Equal(body, receiver.GetMessageBufferData());
			receiver.DeleteMessageBuffer();
			// After the first is deleted, the empty system packet is next: type 1 with no data.
			Assert.Equal(1, receiver.GetMessageBufferCommandType());
			Assert.Equal(0, receiver.GetMessageBufferDataSize());
		}
	}
}
