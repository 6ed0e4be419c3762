// Stand-in for the online game's three servers on 127.0.0.1: the login server (LS), the character server (CS)
// and the game server (GS), answering what the client (NetCtrlBase, GameCtrl) asks, from small in-memory data.
// The login server listens on 35163, the only port the client knows (NetCtrlAll); its reply names the
// character server, whose reply to 388 names the game server.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace GameServer
{
	public class Account
	{
		public string Name, Password, Nick;
		public uint PLUniID;
		public int Points, Coins, Supplies;
		public int[] Character;				// career, head, body, weapon, shield; null before the first set (386)
		public List<Building> Buildings = Servers.StartBuildings();
		public string Guid = System.Guid.NewGuid().ToString("N");
	}

	public class Building
	{
		public int Type, CellX, CellY, Cx, Cy, State, Level, Direction, Time2Built, Time2Producted;
		public uint UniID;
	}

	public class Servers : IDisposable
	{
		public const int LoginPort = 35163;

		// LoginS's reasons: 0 ok, 1 no account, 2 wrong password (3 suspended ... 7 maintenance are not used here)
		public const int LoginOk = 0, NoAccount = 1, WrongPassword = 2;

		public readonly List<Account> Accounts = new List<Account>
		{
			new Account { Name = "knight", Password = "sword", Nick = "Sir Galahad", PLUniID = 1001, Points = 1200, Coins = 500, Supplies = 300, Character = new[] { 1, 2, 3, 4, 5 } },
			new Account { Name = "squire", Password = "shield", Nick = "Young Squire", PLUniID = 1002, Points = 10, Coins = 50, Supplies = 20 },
		};

		public Action<string> Log = Console.WriteLine;
		public int LsPort, CsPort, GsPort;

		readonly TcpListener ls, cs, gs;
		readonly Dictionary<uint, int> csKeys = new Dictionary<uint, int>(), gsKeys = new Dictionary<uint, int>();
		readonly List<Link> links = new List<Link>();
		readonly Random random = new Random();

		/// <summary>Port 0 takes a free port (the character and game servers' ports travel in the replies).</summary>
		public Servers(int csPort = 35164, int gsPort = 35165, int lsPort = LoginPort)
		{
			ls = new TcpListener(IPAddress.Loopback, lsPort);
			cs = new TcpListener(IPAddress.Loopback, csPort);
			gs = new TcpListener(IPAddress.Loopback, gsPort);
		}

		public void Start()
		{
			LsPort = Listen(ls, "LS", OnLogin);
			CsPort = Listen(cs, "CS", OnCharacter);
			GsPort = Listen(gs, "GS", OnGame);
			Log("login server 127.0.0.1:" + LsPort + ", character server :" + CsPort + ", game server :" + GsPort);
		}

		public void Dispose()
		{
			ls.Stop(); cs.Stop(); gs.Stop();
			lock (links) foreach (Link l in links) l.Close();
		}

		int Listen(TcpListener listener, string name, Action<Link, int, byte[]> onApp)
		{
			listener.Start();
			new Thread(() =>
			{
				try
				{
					while (true)
					{
						Link link = new Link(listener.AcceptTcpClient());
						lock (links) links.Add(link);
						Log(name + ": client connected");
						new Thread(() => Serve(name, link, onApp)) { IsBackground = true }.Start();
					}
				}
				catch (SocketException) { }
				catch (ObjectDisposedException) { }
			}) { IsBackground = true }.Start();
			return ((IPEndPoint)listener.LocalEndpoint).Port;
		}

		void Serve(string name, Link link, Action<Link, int, byte[]> onApp)
		{
			while (link.Read(out int type, out int id, out byte[] body))
			{
				if (type == Link.SysType && id == 4)		// C2S_SCID_LOGOUT: S2C_SCID_LOGOUT, then the link closes
				{
					Log(name + ": logout");
					link.Send(Link.SysType, 5, new byte[0]);
					break;
				}
				if (type == Link.AppType)
					lock (Accounts) onApp(link, id, body);
			}
			link.Close();
			lock (links) links.Remove(link);
			Log(name + ": client gone");
		}

		// ---- login server ----

		void OnLogin(Link link, int id, byte[] body)
		{
			if (id != 384) { Log("LS: unknown message " + id); return; }
			string name = Link.Text(body, 0, 36), password = Link.Text(body, 36, 36);
			Account a = Accounts.FirstOrDefault(x => x.Name == name);
			int state = a == null ? NoAccount : a.Password != password ? WrongPassword : LoginOk;
			Log("LS: 384 check user " + name + " (platform " + (body.Length >= 76 ? BitConverter.ToInt32(body, 72) : 0) + "): reason " + state);
			if (state != LoginOk)
			{
				link.Send(Link.AppType, 384, new Body().Int(state).Int(0).UInt(0).Text("", 68).Byte(0).Bytes);
				return;
			}
			// then one character server record: not full, users in, address, port, name
			int key = csKeys[a.PLUniID] = random.Next(1, int.MaxValue);
			link.Send(Link.AppType, 384, new Body().Int(LoginOk).Int(key).UInt(a.PLUniID).Text(a.Guid, 68).Byte(1)
				.Byte(0).UShort(0).Text("127.0.0.1", 32).UShort(CsPort).Text("Character", 32).Bytes);
		}

		// ---- character server ----

		void OnCharacter(Link link, int id, byte[] body)
		{
			Account a = link.User;
			switch (id)
			{
				case 384:		// CS_LB_CHK_USER: the key the login server gave
				{
					a = Check(body, csKeys);
					link.User = a;
					Log("CS: 384 check user " + Link.Text(body, 8, 36) + ": " + (a != null ? "ok" : "refused"));
					link.Send(Link.AppType, 384, new Body().Int(a != null ? 1 : 0).UInt(a?.PLUniID ?? 0).Int(a?.Points ?? 0)
						.Text(a?.Name ?? "", 36).Text(a?.Nick ?? "", 36).Text(a?.Guid ?? "", 68).Bytes);
					break;
				}
				case 385:		// CS_LB_GET_CHARACTER: 1 with the character, 2 none yet
				{
					int state = a == null ? 0 : a.Character == null ? 2 : 1;
					Log("CS: 385 get character: state " + state);
					link.Send(Link.AppType, 385, CharacterBody(state, state == 1 ? a.Character : new int[5]));
					break;
				}
				case 386:		// CS_LB_SET_CHARACTER
				{
					if (a != null && body.Length >= 20)
						a.Character = Enumerable.Range(0, 5).Select(i => BitConverter.ToInt32(body, i * 4)).ToArray();
					Log("CS: 386 set character: " + (a?.Character != null ? string.Join(",", a.Character) : "refused"));
					link.Send(Link.AppType, 386, CharacterBody(a?.Character != null ? 1 : 0, a?.Character ?? new int[5]));
					break;
				}
				case 388:		// CS_LB_QUERY_GS: the game server's address and a key for it
				{
					int key = a == null ? 0 : gsKeys[a.PLUniID] = random.Next(1, int.MaxValue);
					Log("CS: 388 query game server: " + (a != null ? "127.0.0.1:" + GsPort : "refused"));
					link.Send(Link.AppType, 388, new Body().Int(a != null ? 1 : 0).Int(key).Text("127.0.0.1", 32).UShort(GsPort).Bytes);
					break;
				}
				default:
					Log("CS: unknown message " + id);
					break;
			}
		}

		static byte[] CharacterBody(int state, int[] c)
		{
			Body b = new Body().Int(state);
			foreach (int v in c) b.Int(v);
			return b.Bytes;
		}

		/// <summary>LoginKey, PLUniID, account (CS_LB_CHK_USER_S, GS_LB_CHK_USER_S) against the key handed out.</summary>
		Account Check(byte[] body, Dictionary<uint, int> keys)
		{
			if (body.Length < 44) return null;
			int key = BitConverter.ToInt32(body, 0);
			uint uni = BitConverter.ToUInt32(body, 4);
			Account a = Accounts.FirstOrDefault(x => x.PLUniID == uni && x.Name == Link.Text(body, 8, 36));
			return a != null && keys.TryGetValue(uni, out int k) && k == key ? a : null;
		}

		// ---- game server ----

		public static List<Building> StartBuildings()
		{
			return new List<Building>
			{
				new Building { Type = 1, UniID = 1, CellX = 2, CellY = 3, Cx = 2, Cy = 2, State = 1, Level = 1, Time2Producted = 120 },
				new Building { Type = 2, UniID = 2, CellX = 6, CellY = 3, Cx = 2, Cy = 2, State = 1, Level = 2, Time2Producted = 60 },
				new Building { Type = 3, UniID = 3, CellX = 2, CellY = 8, Cx = 3, Cy = 3, State = 1, Level = 1, Direction = 1 },
				new Building { Type = 4, UniID = 4, CellX = 7, CellY = 8, Cx = 2, Cy = 2, State = 0, Level = 1, Time2Built = 300 },
			};
		}

		void OnGame(Link link, int id, byte[] body)
		{
			Account a = link.User;
			if (id == 512)		// GS_LB_CHK_USER: the key the character server gave
			{
				link.User = a = Check(body, gsKeys);
				Log("GS: 512 check user " + Link.Text(body, 8, 36) + ": " + (a != null ? "ok" : "refused"));
				link.Send(Link.AppType, 512, new Body().Int(a != null ? 1 : 0).Bytes);
				return;
			}
			if (a == null) { Log("GS: " + id + " before the user check, dropped"); return; }
			int level = body.Length >= 8 ? Math.Max(1, BitConverter.ToInt32(body, 4)) : 1;		// Style, Level of 515-519
			Body b = new Body();
			switch (id)
			{
				case 513:		// all buildings
					b.UInt(a.PLUniID).Int(0).Int(a.Buildings.Count);
					foreach (Building x in a.Buildings)
						b.Int(x.Type).UInt(x.UniID).Int(x.CellX).Int(x.CellY).Int(x.Cx).Int(x.Cy).Int(x.State).Int(x.Level).Int(x.Direction).Int(x.Time2Built).Int(x.Time2Producted);
					break;
				case 514:		// one building, by UniID
				{
					Building x = a.Buildings.FirstOrDefault(y => body.Length >= 8 && y.UniID == BitConverter.ToUInt32(body, 4));
					b.Int(x != null ? 1 : 0).UInt(a.PLUniID).UInt(x?.UniID ?? 0).Int(x?.CellX ?? 0).Int(x?.CellY ?? 0).Int(x?.State ?? 0)
						.Int(x?.Level ?? 0).Int(x?.Direction ?? 0).Int(x?.Time2Built ?? 0).Int(x?.Time2Producted ?? 0);
					break;
				}
				case 515:		// magic tree of a style and level: its fruits
					b.Int(1).Int(2).Int(2).Int(100 * level).Int(50 * level).Int(60 * level).Int(3);
					Item(b, "Apple", 1, 5 * level, 10, 30);
					Item(b, "Pear", 2, 8 * level, 15, 45);
					Item(b, "Golden apple", 3, 20 * level, 40, 120);
					break;
				case 516:		// producer: supplies for coins
					b.Int(1).Int(2).Int(2).Int(80 * level).Int(40 * level).Int(45 * level).Int(2);
					Item(b, "Wheat field", 11, 10 * level, 5, 30);
					Item(b, "Mill", 12, 25 * level, 12, 60);
					break;
				case 517:		// training ground: soldiers for coins and supplies
					b.Int(1).Int(3).Int(3).Int(10 * level).Int(120 * level).Int(60 * level).Int(90 * level).Int(2);
					Item(b, "Swordsman", 21, 1, 20, 10, 30);
					Item(b, "Archer", 22, 1, 25, 15, 40);
					break;
				case 519:		// stock
					b.Int(1).Int(2).Int(2).Int(500 * level).Int(60 * level).Int(30 * level).Int(10 * level).Int(40 * level).Text("Warehouse", 32).UInt(4);
					break;
				case 518:		// research, decoration: the client reads no more than that they came
				case 520:
					b.Int(1);
					break;
				case 521:		// upgrades: the magic tree (type 1) or the producer (type 2) of this account
				case 522:
				{
					Building x = a.Buildings.First(y => y.Type == (id == 521 ? 1 : 2));
					int coins = (id == 521 ? 100 : 80) * x.Level, supplies = (id == 521 ? 50 : 40) * x.Level;
					bool ok = a.Coins >= coins && a.Supplies >= supplies;
					if (ok) { a.Coins -= coins; a.Supplies -= supplies; x.Level++; }
					b.Int(ok ? 1 : 0).Int(a.Coins).Int(a.Supplies);
					break;
				}
				default:
					Log("GS: unknown message " + id);
					return;
			}
			Log("GS: " + id + " answered for " + a.Name);
			link.Send(Link.AppType, id, b.Bytes);
		}

		/// <summary>An item row: name in 32 bytes, its ID, then its numbers.</summary>
		static void Item(Body b, string name, uint id, params int[] numbers)
		{
			b.Text(name, 32).UInt(id);
			foreach (int n in numbers) b.Int(n);
		}
	}
}
