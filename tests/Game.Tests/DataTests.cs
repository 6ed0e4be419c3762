/*
 * Checks the item data types, the info panels, and the local storage and parsing helpers, using
 * the scene harness only where a scene or frames are needed. Item packs and character packs are
 * filled from string rows, then read back in their sorted order and refused past capacity. Info
 * panels are built from a row and a character, and their label texts and colours are compared.
 * PlayerPrefsX, WRFiles and WRDataFiles round-trip values through preferences and files.
 * DataEncrypter, XMLParser and the RSA key parser are run against known inputs.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using Paladin.Game;
using Paladin.GUI;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>J15 item data model and info panels, J16 local data helpers.</summary>
	public class DataTests : SceneTest
	{
		/// <summary>
		/// A nine-column enemy row with the id in column 0 and the occupy value in column 7; every
		/// other column is empty.
		/// </summary>
		static string[] Enemy(string id, string occupy) { return new[] { id, "", "", "", "", "", "", occupy, "" }; }

		/// <summary>
		/// The two int arrays are passed to the Character constructor as they stand. The player row
		/// carries the level in column 4, and the goods are the money the info panels compare
		/// prices against.
		/// </summary>
		static Character Hero(string level, int goods)
		{
			Character c = new Character(new[] { 2, 2, 2 }, new[] { 4, 4, 4 });
			c.setItemPlayer(new[] { "P1", "Hero", "", "", level, "", "", "", "" });
			c._goods = goods;
			return c;
		}

		/// <summary>
		/// Eight CustomFont entries with distinct font and material paths, f0 to f7 and m0 to m7,
		/// handed to each panel's Init.
		/// </summary>
		static CustomFont[] Fonts { get { return Enumerable.Range(0, 8).Select(i => new CustomFont("Fonts/f" + i, "Fonts/m" + i)).ToArray(); } }

		[Fact]
		public void APackLoadsRowsSortsWithTheItemsComparisonAndRefusesPastCapacity()
		{
			EnemyList enemies = new EnemyList(3);
			// With capacity 3, the fourth row, E4, is refused, so addItem returns false and logs
			// that the list is full. The three rows kept are ordered by the items' comparison: E2
			// with occupy 0 first, then E1 and E3 with occupy 1.
			Assert.False(enemies.addItem(new[] { Enemy("E3", "1"), Enemy("E2", "0"), Enemy("E1", "1"), Enemy("E4", "0") }, true));
			Assert.Equal(new[] { "E2", "E1", "E3" }, enemies._packs.Select(e => e.Item_ID));
			Assert.Contains("addItem Fail! EnemyList is Full", Log);

			Character player = Hero("10", 0);
			string[][] equipment = { new[] { "E9", "Axe", "", "", "", "", "" }, new[] { "E5", "Sword", "", "", "", "", "" } };
			// Two equipment rows fit the equipment capacity of 2 given in Hero, and the pack keeps
			// E9 at index 0.
			Assert.True(player.current_packs.setdata(equipment, new string[0][], new string[0][]));
			Assert.Equal("E9", player.current_packs._equipments.getItemID(0));
			// Four rows exceed that capacity of 2, so setdata returns false.
			Assert.False(player.current_packs.setdata(equipment.Concat(equipment).ToArray(), new string[0][], new string[0][]));
			Assert.Equal("P1", player.getItemTroop().Item_ID);

			// ItemPack, the packs' predecessor: sorts each table, refuses a remove past its rows.
			ItemPack pack = new ItemPack(new[] { 5, 5, 5 });
			Assert.True(pack.setEquipment(equipment));
			Assert.Equal("E5", pack.getEquipment(0).Item_ID);
			Assert.False(pack.removeEquipment(3));
			Assert.Contains("removeEquipment Fail! Illegle Index = 3", Log);
			// The pack holds only two rows, so index 3 was refused. After the sort, index 1 holds
			// E9, so removing it leaves E5 at index 0.
			Assert.True(pack.removeEquipment(1));
			Assert.Equal("E5", pack.getEquipment(0).Item_ID);
		}

		[Fact]
		public void InfoPanelsBuildTheirLabelsAndColoursFromARowAndThePlayerWhoseHeadTextureLoads()
		{
			Start("GameLevelSelect");
			Character player = Hero("10", 100);
			player._head_url = "http://127.0.0.1/head.png";
			// Right after the URL is set there is no texture yet. Two host frames later, the
			// texture is there, named by the URL.
			Assert.Null(player.getHeadTexture());
			Run("frames 2");
			Assert.Equal(player._head_url, player.getHeadTexture().name);
			Transform parent = new GameObject("Info").transform;

			EquipmentInfo equipment = new EquipmentInfo();
			equipment.Init(Fonts, player, new[] { "E1", "Sword", "+5", "+3", "+1", "+0", "12" }, parent);
			Assert.Equal(new[] { "Sword", "+5", "+3", "+1", "+0", "Requires", "Lv12" }, equipment.labelObject.Select(l => l.text));
			// Lv12 is red because Hero is level 10, the four stat labels are green, and the
			// Requires caption is black.
			Assert.Equal(new[] { Color.red, Color.green, Color.green, Color.green, Color.green, Color.black, Color.red }, equipment.labelObject.Select(l => l.material.color));
			Assert.Equal(new Vector2(520, 540), equipment.labelObject[0].pixelOffset);

			StyleInfo style = new StyleInfo();
			style.Init(Fonts, player, new[] { "S1", "Cape", "3", "+1", "+2", "+3", "+4", "8", "50", "200" }, parent);
			// The first label joins the name and column 2 with a space, giving Cape 3. Columns 7
			// to 9 become Lv8 and the two prices.
			Assert.Equal(new[] { "Cape 3", "+1", "+2", "+3", "+4", "Requires", "Lv8", "50", "200" }, style.labelObject.Select(l => l.text));
			// Level 10 meets Lv8, and 50 is within the hero's 100 goods, so both are green; 200 is
			// over the goods and shows red.
			Assert.Equal(new[] { Color.green, Color.green, Color.red }, style.labelObject.Skip(6).Select(l => l.material.color));

			SkillInfo skill = new SkillInfo();
			skill.Init(Fonts, player, new[] { "K1", "Fire", "2", "Burns for # damage", "30", "12", "100", "101" }, parent);
			// The # in column 3 is replaced by column 4, giving Burns for 30 damage. Column 5
			// becomes Lv12, and columns 6 and 7 are the two prices.
			Assert.Equal(new[] { "Fire 2", "Burns for 30 damage", "", "", "Requires", "Lv12", "100", "101" }, skill.labelObject.Select(l => l.text));
			// Against 100 goods, the price 100 is green and 101 is red, so a price equal to the
			// goods counts as affordable.
			Assert.Equal(new[] { Color.red, Color.green, Color.red }, skill.labelObject.Skip(5).Select(l => l.material.color));

			// A row of the wrong width changes nothing.
			skill.setLabelData(new[] { "K2", "Ice" });
			Assert.Equal("Fire 2", skill.labelObject[0].text);
			Assert.Contains("data is illegle, data.Length=2", Log);

			// An empty requirement or price column leaves its label empty.
			equipment.setLabelData(new[] { "E2", "Shield", "+1", "+1", "+1", "+1", "" });
			Assert.Equal("", equipment.labelObject[6].text);
			style.setLabelData(new[] { "S2", "Hood", "1", "+1", "+1", "+1", "+1", "", "", "" });
			Assert.Equal(new[] { "", "", "" }, style.labelObject.Skip(6).Select(l => l.text));
			skill.setLabelData(new[] { "K2", "Ice", "1", "Cools", "5", "", "", "" });
			Assert.Equal(new[] { "", "", "" }, skill.labelObject.Skip(5).Select(l => l.text));
		}

		/// <summary>
		/// Calls check on every frame, so the panels' click polling runs inside the host's frame
		/// loop.
		/// </summary>
		class Clicker : MonoBehaviour
		{
			public Action check;
			void Update() { check(); }
		}

		[Fact]
		public void PanelButtonsTakeAClickAndGoAway()
		{
			Start("GameLevelSelect");
			GameObject go = new GameObject("Info");
			EquipmentInfo panel = new EquipmentInfo();
			DialogBase dialog = new DialogBase();
			go.AddComponent<Clicker>().check = () => { panel.onButtonClicked_check(); dialog.onButtonClicked_check(); };
			// The right slot of the info panel is index 2 of labelButtons, with the buy texture at
			// a fixed screen rect; the dialog's left slot is index 0.
			panel.setButton(LabelInfoBase.INFO_BUTTON_RIGHT, LabelInfoBase.INFO_BUTTON_BUY, go.transform);
			dialog.setButton(DialogBase.DIALOG_BUTTON_LEFT, DialogBase.DIALOG_BUTTON_CANCEL, go.transform);
			Assert.Equal("GUI/guiitbt_4", panel.labelButtons[2].guiTexture.texture.name);
			Assert.Equal(new Rect(710, 220, 160, 60), panel.labelButtons[2].guiTexture.GetScreenRect());
			Assert.Equal("GUI/guimbt_03", dialog.labelButtons[0].guiTexture.texture.name);

			// One click per button; each panel records only the index of its own button that was
			// clicked.
			Run("click GO_InfoButton2", "click GO_InfoButton0");
			Assert.Equal(2, panel.getButtonClickedIndex());
			Assert.Equal(0, dialog.getButtonClickedIndex());
			panel.resetButtonClickedIndex();
			// A kind of -1 removes the right button. One frame later its object is gone, so the
			// click that follows records nothing, and the index stays at -1 after the reset.
			panel.setButton(LabelInfoBase.INFO_BUTTON_RIGHT, -1, go.transform);
			Run("frames 1", "click GO_InfoButton2");
			Assert.Null(panel.labelButtons[2]);
			Assert.Equal(-1, panel.getButtonClickedIndex());
		}

		[Fact]
		public void PlayerPrefsXArraysRoundTripAndAMissingKeyGivesDefaults()
		{
			Assert.True(PlayerPrefsX.SetIntArray("ints", 3, -1, 7));
			Assert.True(PlayerPrefsX.SetFloatArray("floats", 0.5f, 2f));
			Assert.True(PlayerPrefsX.SetBoolArray("bools", true, false));
			Assert.True(PlayerPrefsX.SetStringArray("names", "Tree A", "Tree B"));
			// This overload takes the separator before the values, and reading with the same
			// separator splits them back.
			Assert.True(PlayerPrefsX.SetStringArray("csv", ',', "a", "b"));
			Assert.True(PlayerPrefsX.SetVector3("pos", new Vector3(1, 2, 3)));
			// An empty array is not stored and Set returns false, so reading that key later gives
			// an empty array.
			Assert.False(PlayerPrefsX.SetIntArray("empty"));

			// The default value 0 and length 5 apply only to a missing key; the stored three
			// values win here.
			Assert.Equal(new[] { 3, -1, 7 }, PlayerPrefsX.GetIntArray("ints", 0, 5));
			Assert.Equal(new[] { 0.5f, 2f }, PlayerPrefsX.GetFloatArray("floats"));
			Assert.Equal(new[] { true, false }, PlayerPrefsX.GetBoolArray("bools"));
			Assert.Equal(new[] { "Tree A", "Tree B" }, PlayerPrefsX.GetStringArray("names"));
			Assert.Equal(new[] { "a", "b" }, PlayerPrefsX.GetStringArray("csv", ','));
			Assert.Equal(new Vector3(1, 2, 3), PlayerPrefsX.GetVector3("pos"));

			Assert.Empty(PlayerPrefsX.GetIntArray("missing"));
			Assert.Empty(PlayerPrefsX.GetStringArray("empty"));
			// For a missing key, the default value is repeated to the given length: 9 twice.
			Assert.Equal(new[] { 9, 9 }, PlayerPrefsX.GetIntArray("missing", 9, 2));
			Assert.Equal(new[] { true, true, true }, PlayerPrefsX.GetBoolArray("missing", true, 3));
			Assert.Equal(new[] { "-", "-" }, PlayerPrefsX.GetStringArray("missing", "-", 2));
			Assert.Equal(Vector3.zero, PlayerPrefsX.GetVector3("missing"));
		}

		[Fact]
		public void WRFilesSavesThenLoadsAndAMissingFileGivesAnEmptyBuffer()
		{
			string path = Path.Combine(Path.GetTempPath(), "wr-" + Guid.NewGuid().ToString("N") + ".txt");
			// The numbers 0 to 2999, each followed by a comma, make 13,890 characters: 20 for one
			// digit, 270 for two, 3,600 for three and 10,000 for four.
			string text = string.Concat(Enumerable.Range(0, 3000).Select(i => i + ","));
			WRFiles file = new WRFiles(path);
			file.WriteData(0, WRFiles.StringToByteArray(text));
			// A read length far past the file's size still gives back exactly the saved text.
			Assert.Equal(text, WRFiles.ByteArrayToString(file.ReadData(0, 100000)));
			// Five bytes from offset 0 decode to the five characters 0,1,2, so these characters
			// take one byte each.
			Assert.Equal("0,1,2", WRFiles.ByteArrayToString(file.ReadData(0, 5)));
			File.Delete(path);

			// Once the file is deleted, a read returns a zero-filled buffer of the requested
			// length and logs that the file is missing.
			Assert.Equal(new byte[4], file.ReadData(0, 4));
			Assert.Contains("The source file does not exist.", Log);
		}

		/// <summary>
		/// Supplies the text WRDataFiles saves, through the DataOut entry of the hashtable, and
		/// keeps the floats it loads, through DataIn.
		/// </summary>
		class Values : MonoBehaviour
		{
			public float[] loaded;
			void DataOut(Hashtable ht) { ht["DataOut"] = "1,2.5,-3"; }
			void DataIn(float[] values) { loaded = values; }
		}

		[Fact]
		public void WRDataFilesSavesWhatItsObjectGivesAndLoadsItBack()
		{
			Start("GameLevelSelect");
			// An object at the root loads before it ever saved: nothing comes in.
			string crateFile = Application.dataPath + "/../DataSave/GameLevelSelect_Crate.txt";
			if (File.Exists(crateFile)) File.Delete(crateFile);
			GameObject crate = new GameObject("Crate");
			crate.AddComponent<WRDataFiles>().LoadData = true;
			Values none = crate.AddComponent<Values>();
			Run("frames 1");
			// A load with no file still calls DataIn, with an empty array rather than null.
			Assert.Empty(none.loaded);

			GameObject go = new GameObject("Turret");
			// The turret sits under a Level parent, yet its file is named after the turret alone.
			go.transform.parent = new GameObject("Level").transform;
			WRDataFiles data = go.AddComponent<WRDataFiles>();
			Values values = go.AddComponent<Values>();
			data.SaveData = true;
			Run("frames 1");
			string saved = Path.GetFullPath(Application.dataPath + "/../DataSave/GameLevelSelect_Turret.txt");
			Assert.Equal("1,2.5,-3", File.ReadAllText(saved));

			data.LoadData = true;
			Run("frames 1");
			// The file is removed only after the load frame, since the load reads it back.
			File.Delete(saved);
			Assert.Equal(new[] { 1f, 2.5f, -3f }, values.loaded);
		}

		[Fact]
		public void DataEncrypterDecryptsWhatItEncryptedWithTheSameKeyOnly()
		{
			byte[] plain = System.Text.Encoding.Unicode.GetBytes("account\0password");
			DataEncrypter cipher = new DataEncrypter();
			cipher.SetKey("YOUR_CONNECTION_KEY");
			byte[] buffer = (byte[])plain.Clone();
			// Only the first 8 bytes are enciphered; the rest of the buffer is left as it was.
			cipher.Encrypt(buffer, 8);
			Assert.NotEqual(plain.Take(8), buffer.Take(8));
			Assert.Equal(plain.Skip(8), buffer.Skip(8));

			DataEncrypter other = new DataEncrypter();
			other.SetKey("ANOTHER_KEY");
			// Decrypting with a different key does not restore the plain bytes; the same key does,
			// in place.
			Assert.NotEqual(plain, other.Decrypt((byte[])buffer.Clone(), 8));
			Assert.Equal(plain, cipher.Decrypt(buffer, 8));
		}

		[Fact]
		public void XMLParserSplitsTheMessageAndGivesNullWithoutTheTag()
		{
			XMLParser parser = new XMLParser();
			// The text between the MSG tags is split on commas, keeping leading spaces and a
			// trailing empty field.
			Assert.Equal(new[] { "3", "ok", " hello world", "" }, parser.ParseString("<R><MSG> 3,ok, hello world,</MSG></R>"));
			// With no MSG pair, or with the closing tag before the opening one, the result is
			// null.
			Assert.Null(parser.ParseString("<R>3,ok</R>"));
			Assert.Null(parser.ParseString("</MSG>3<MSG>"));
		}
	

		[Fact]
		public void RSAReadsTheModulusAndExponentOfAPublicKey()
		{
			using (System.Security.Cryptography.RSA key = System.Security.Cryptography.RSA.Create(1024))
			{
				byte[] modulus = null, exponent = null;
				// The input is a base64 SubjectPublicKeyInfo exported by .NET. The parsed modulus
				// can carry the leading zero byte that ASN.1 integers use to stay positive, so
				// that byte is skipped before comparing.
				global::RSA.SimpleParseASN1(System.Convert.ToBase64String(key.ExportSubjectPublicKeyInfo()), ref modulus, ref exponent);
				System.Security.Cryptography.RSAParameters p = key.ExportParameters(false);
				Assert.Equal(p.Modulus, modulus.SkipWhile(b => b == 0).ToArray());
				Assert.Equal(p.Exponent, exponent);
			}
		}
	}
}
