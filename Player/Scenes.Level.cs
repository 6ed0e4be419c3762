using UnityEngine;

namespace Player
{
	/// <summary>
	/// The level scenes, one layout for every scene name in ConstInstance.mainLevelName: the level's control
	/// (GameControl), the player's input object, the pause and option pages, the result page with its ammo shop,
	/// unlock and rating pop-ups and suggestion page, the IAP confirm page and the tutorial overlay.
	/// </summary>
	public static partial class Scenes
	{
		[Scene("Stage1", 10)] static void Stage1() { Level(); }
		[Scene("Stage2", 11)] static void Stage2() { Level(); }
		[Scene("Stage3", 12)] static void Stage3() { Level(); }
		[Scene("MiniGame1", 13)] static void MiniGame1() { Level(); }
		[Scene("MiniGame2", 14)] static void MiniGame2() { Level(); }

		static void Level()
		{
			GameObject player = Root("Player");
			player.tag = "Player";
			Add<InputControl>(player);
			AudioDynamicObject audio = Add<AudioDynamicObject>(Root("AudioDynamicObject"));

			GameObject main = Root("GameControl");
			GameControl control = Add<GameControl>(main);

			// pause page and the option page it opens, saved hidden
			GameObject optionPage = Root("GameOptionPage");
			Fill(Add<GameOptionHandler>(optionPage));
			GameObject pausePage = Root("GamePausePage");
			GamePauseHandler pause = Add<GamePauseHandler>(pausePage);
			pause.mainObject = main;
			pause.gameOptionObject = optionPage;
			Fill(pause);

			// IAP confirm page: its view shows only while asked
			GameObject confirm = Root("IAPConfirmPage");
			IAPConfirmHandler2 iapConfirm = Add<IAPConfirmHandler2>(confirm);
			iapConfirm.playSoundScript = audio;
			Fill(iapConfirm);
			foreach (string field in new[] { "iap_Icon", "iap_Title", "iap_Info", "iap_Cost", "exitTexture", "okTexture", "text_phone" })
				confirm.transform.Find(field).parent = iapConfirm.viewObject.transform;
			iapConfirm.viewObject.SetActive(false);

			// ammo shop: its panel holds the rows (GameStoreItemInfo) and buttons
			GameObject store = Root("GameStorePage");
			GameStoreHandler storeHandler = Add<GameStoreHandler>(store);
			storeHandler.mainObject = main;
			storeHandler.iapConfirm = iapConfirm;
			storeHandler.uiPanel = Child(store, "uiPanel");
			for (int i = 0; i < storeHandler.ItemGroups.Length; i++)
			{
				GameObject row = Child(storeHandler.uiPanel, "ItemGroups" + i);
				GameStoreItemInfo info = Add<GameStoreItemInfo>(row);
				info.iapConfirm = iapConfirm;
				info.subButtonTexture = Texture(row, "GS_Texture_Buy");
				Fill(info);
				storeHandler.ItemGroups[i] = row;
			}
			foreach (string field in new[] { "menuTexture", "nextTexture", "storeTexture", "freeBulletTexture", "freeGrenadeTexture" })
				typeof(GameStoreHandler).GetField(field).SetValue(storeHandler, Texture(storeHandler.uiPanel, field));
			storeHandler.nextButtonText = Text(storeHandler.nextTexture.gameObject, "nextButtonText");
			storeHandler.board_money = Text(storeHandler.uiPanel, "board_money");
			storeHandler.uiPanel.SetActive(false);

			// pop-ups over the result page, saved hidden
			GameObject unlock = Root("GameUnlockPage");
			Fill(Add<GameUnlockHandler>(unlock));
			GameObject rating = Root("GameRatingPage");
			Fill(Add<GameRatingHandler>(rating));

			// suggestion page after a death: with useVELNENO_IAP the result page's Awake finds and hides it; else hidden here
			GameObject suggest = SuggestItems("SuggestArmorPage", audio, iapConfirm).gameObject;

			// result page: the handler stays on, its page (GameResultPage) shows at the level end
			GameObject result = Root("GameResult");
			result.tag = "Tag_GameResult";
			GameResultHandler resultHandler = Add<GameResultHandler>(result);
			resultHandler.mainObject = main;
			resultHandler.pauseObject = pausePage;
			resultHandler.gameStoreObject = store;
			resultHandler.gameUnlockObject = unlock;
			resultHandler.gameRatingObject = rating;
			GameObject resultPage = Child(result, "GameResultPage");
			Fill(resultHandler, ("starTexture", 4), ("scoreTexts", 7));
			string[] captions = { "", "ACCURACY:", "KILL:", "HEADSHOT:", "TOTALSCORE:" };
			for (int i = 0; i < captions.Length; i++) resultHandler.lineTexts[i].text = captions[i];
			foreach (Transform t in new System.Collections.Generic.List<Transform>(result.transform.Cast()))
				if (t.gameObject != resultPage) t.parent = resultPage.transform;

			// tutorial overlay: the hint page and markers show as GameControl's steps go
			GameObject teaching = Root("GameTeaching");
			GameTeachingHandler teach = Fill(Add<GameTeachingHandler>(teaching), ("stepTexture", 6));
			foreach (GUITexture marker in new[] { teach.aim, teach.switchw, teach.grenade, teach.fire, teach.reload, teach.enemy })
				marker.enabled = false;

			control.pauseObject = pausePage;
			control.resultObject = result;
			control.teachingObject = teaching;
			teach.stepBG.enabled = false;
			pausePage.SetActive(false);
			optionPage.SetActive(false);
			unlock.SetActive(false);
			rating.SetActive(false);
			if (!ConstInstance.useVELNENO_IAP) suggest.SetActive(false);
		}

		static System.Collections.Generic.IEnumerable<Transform> Cast(this Transform t)
		{
			foreach (Transform c in t) yield return c;
		}
	}
}
