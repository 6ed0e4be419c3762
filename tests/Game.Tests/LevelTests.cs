/*
 * Plays the Stage1 and Stage2 level scenes through the harness. The tests cover the pause, option
 * and resume pages; the result page after a quit or a win; the tutorial steps; the unlock and
 * rating pop-ups; the in-app offers; and PlayerInfo's armour and revive rules. Most tests begin
 * with StartLevel, then drive the scene with clicks, sends and waits. They read result texts by
 * their path under GameResultPage, and game state from ConstInstance and PlayerPrefs.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	/// <summary>The level scene: pause menu (J2), level end and result page (J3), tutorial (J10), and the rules they rest on.</summary>
	public class LevelTests : SceneTest
	{
		static GameObject Page(string name) { return GameObject.Find(name); }

		static GameResultHandler Result { get { return Find<GameResultHandler>(); } }

		/// <summary>
		/// If the page or the field is not in the scene, Find returns null and reading guiText
		/// throws.
		/// </summary>
		static string Text(string field) { return GameObject.Find("GameResult/GameResultPage/" + field).guiText.text; }

		/// <summary>Starts the first level, past the first frame of the tutorial.</summary>
		void StartLevel() { Start("Stage1"); Run("frames 1"); }

		[Fact]
		public void PauseStopsTheLevelResumeGoesOnAndOptionReturnsToThePausePage()
		{
			StartLevel();
			Run("apppause true");
			Assert.NotNull(Page("GamePausePage"));
			Assert.Equal(0f, Time.timeScale);

			Run("click optionTexture");
			Assert.Null(Page("GamePausePage"));
			Assert.NotNull(Page("GameOptionPage"));
			Run("click cancelTexture");
			Assert.Null(Page("GameOptionPage"));
			Assert.NotNull(Page("GamePausePage"));

			Run("click resumeTexture");
			Assert.Null(Page("GamePausePage"));
			Assert.Equal(1f, Time.timeScale);
			Assert.DoesNotContain("Exception", Log);
		}

		[Fact]
		public void QuitEndsTheLevelWithTheResultPageOfTheRunAndSavesTheMoney()
		{
			StartLevel();
			PlayerInfo p = ConstInstance.playerInfo;
			p.totalHurt = 30; p.hitCount = 45; p.totalShotCount = 60; p.kill = 5; p.headShotCount = 2; p.killScore = 1500; p.killMoney = 300;
			// Quit from the pause page ends the run, and one frame lets the result page fill in.
			Run("apppause true", "click quitTexture", "frames 1");

			Assert.Null(Page("GamePausePage"));
			// 75% is hitCount 45 over totalShotCount 60.
			Assert.Equal(new[] { "30", "75%", "5", "2" }, new[] { Text("argTexts0"), Text("argTexts1"), Text("argTexts2"), Text("argTexts3") });
			// The second score, 7500, is 75% of 10000, the third is killScore 1500, and 16000 is
			// the sum of the three.
			Assert.Equal(new[] { "7000", "7500", "1500", "16000" }, new[] { Text("scoreTexts0"), Text("scoreTexts1"), Text("scoreTexts2"), Text("scoreTexts3") });
			Assert.Equal("LEVEL: 1-1", Text("stageTexts"));
			// A quit is a failed run: no stars, no best score, only the coins of the kills.
			Assert.Equal("BEST:0", Text("scoreTexts4"));
			// The coins shown are killMoney 300, and the same 300 is already saved under Money.
			Assert.Equal("300", Text("scoreTexts5"));
			Assert.False(Result.starTexture[0].enabled);
			Assert.Equal("resultTextures0", Result.resultTexts.texture.name);
			Assert.Equal(300, PlayerPrefs.GetInt("Money"));
			Assert.DoesNotContain("Exception", Log);
		}

		[Fact]
		public void ResultQuitFadesToTheLevelSelectAndTryAgainReloadsTheLevel()
		{
			StartLevel();
			// buttonTextures0 reloads Stage1 within a frame, with the result page gone and
			// timeScale back to 1.
			Run("apppause true", "click quitTexture", "frames 1", "click buttonTextures0", "frames 1");
			Assert.Equal("Stage1", Application.loadedLevelName);
			Assert.Null(Page("GameResult/GameResultPage"));
			Assert.Equal(1f, Time.timeScale);

			// buttonTextures3 fades out to GameLevelSelect, which is why this step needs the
			// one-second wait.
			Run("apppause true", "click quitTexture", "frames 1", "click buttonTextures3", "wait 1");
			Assert.Equal("GameLevelSelect", Application.loadedLevelName);
		}

		[Fact]
		public void TutorialStepsShowAndHideTheHintsAndAClickWhilePausedDoesNothing()
		{
			StartLevel();
			GameTeachingHandler teach = Find<GameTeachingHandler>();
			Assert.True(teach.stepBG.enabled);
			Assert.Equal("stepTexture0", teach.stepBG.texture.name);
			Assert.True(teach.aim.enabled);

			// A click on the step hint while paused is ignored; after resume the same click hides
			// it and moves on.
			Run("apppause true", "click stepBG");
			Assert.True(teach.stepBG.enabled);
			Run("click resumeTexture", "click stepBG");
			Assert.False(teach.stepBG.enabled);
			Assert.True(teach.aim.enabled);
			Run("click aim");
			Assert.False(teach.aim.enabled);
			Assert.Equal("stepTexture1", teach.stepBG.texture.name);
			Assert.True(teach.fire.enabled);

			// Nine more steps are passed by clicking whichever tutorial texture is enabled at that
			// moment, found by its name under GameTeaching.
			for (int i = 0; i < 9; i++) Run("click GameTeaching/" + System.Array.Find(teach.GetComponentsInChildren<GUITexture>(), g => g.enabled).name);
			Assert.True(teach.enemy.enabled);
			Run("click GameTeaching/enemy");
			Assert.False(teach.enemy.enabled);
			Assert.Equal(19, Find<GameControl>().teachingStep);
			Assert.Equal(2, ConstInstance.playerInfo.showHelpCnt);
		}

		[Fact]
		public void AWinGivesStarsCoinsAndBestScoreAndOpensTheNextLevel()
		{
			StartLevel();
			// Dismisses the first tutorial hint before the level ends.
			Run("click GameTeaching/stepBG");
			PlayerInfo p = ConstInstance.playerInfo;
			p.hitCount = 45; p.totalShotCount = 60; p.killScore = 1500; p.killMoney = 300;
			// levelEnd false ends the level as a win; levelEnd true, used further down, is a
			// death.
			Run("send GameControl levelEnd false");

			// 10000 + 7500 + 1500 = 19000: two stars at 100 coins each on stage 1.
			Assert.True(Result.starTexture[1].enabled);
			Assert.False(Result.starTexture[2].enabled);
			Assert.Equal("BEST:19000", Text("scoreTexts4"));
			// The text shows the 200 star coins, then the total with the 300 killMoney, 500.
			Assert.Equal("200 = 500", Text("scoreTexts6"));
			Assert.Equal(500, ConstInstance.getPlayerMoney());
			Assert.True(Result.buttonTextures[4].enabled);
			Assert.Equal("1-2", Text("nextButtonText"));

			Run("click buttonTextures4", "frames 1");
			// Next moves the current level to (0, 1), the level after the first in stage 0.
			Assert.Equal(new Vector2(0, 1), ConstInstance.getCurrentLevel());
			// A lower score keeps the best one.
			ConstInstance.setLevelIndex(Vector2.zero);
			Assert.Equal(19000, ConstInstance.updateBestScore(12000));

			// Outside the campaign a stage keeps one slot: Survival stage 2 opens mini game 2, then shows its result page.
			ConstInstance.gameMode = GameMode.Survival;
			// The Survival slot is set to 1 before Stage2 starts, and its evaluation lands at
			// levelEvaluate[1][1].
			ConstInstance.mainLevelSelectIndex[1] = 1;
			Start("Stage2");
			Run("send GameControl levelEnd false", "wait 1", "click GameUnlockPage/quitTexture", "wait 1");
			Assert.NotNull(Page("GameResult/GameResultPage"));
			Assert.Equal(3, ConstInstance.levelEvaluate[1][1]);
			Assert.DoesNotContain("Exception", Log);
		}

		[Fact]
		public void ArmourTakesItsShareOnlyWhileItLastsAndAReviveRefillsOnlyTheEquippedSlots()
		{
			StartLevel();
			PlayerInfo p = ConstInstance.playerInfo;
			p.EquipmentIndex = new[] { 0, 0, -1, 0 };
			// The vest blocks 40%: a hit of 50 needs 20 armour; with 10 the rest of the hit, 40, reaches hp.
			p.hp = 100; p.defent = 20;
			Assert.True(p.applyDamage(50));
			Assert.Equal(70f, p.hp, 3);
			p.hp = 100; p.defent = 10;
			Assert.True(p.applyDamage(50));
			Assert.Equal(60f, p.hp, 3);
			Assert.Equal(0f, p.defent);

			// No grenade equipped: the revive refills the rifle and the vest and leaves the empty slot alone.
			p.bulletCurrentCount[0] = 0; p.bulletCurrentTotal[0] = 0;
			p.doReviveUpdateBullet();
			Assert.Equal(new[] { 5, 55 }, new[] { p.bulletCurrentCount[0], p.bulletCurrentTotal[0] });
			Assert.Equal(100f, p.defent);
		}

		[Fact]
		public void NextIsOffOnlyWhenTheNextLevelIsNotOpen()
		{
			StartLevel();
			Run("apppause true", "click quitTexture", "frames 1");
			// A quit from the first level leaves the next level shut, so Next is off, its text is
			// empty and getNextLevel gives zero.
			Assert.False(Result.buttonTextures[4].enabled);
			Assert.Equal("", Text("nextButtonText"));
			Assert.Equal(Vector2.zero, ConstInstance.getNextLevel());
		}

		[Fact]
		public void TheLastLevelOfAStageUnlocksTheNextStageAndItsSurvivalWithPopUpsInTurn()
		{
			PlayerPrefs.SetString("MainLevelData", "0,0,0;0,0;10,0,0");
			// Index 9 makes this run the last level of the first stage, which is the case that
			// raises the unlock pop-ups.
			ConstInstance.mainLevelIndex = 9;
			StartLevel();
			Run("send GameControl levelEnd false", "wait 1");
			GameUnlockHandler unlock = Find<GameUnlockHandler>();
			Assert.Equal("CAMPAIGN", unlock.text_GameMode.text);
			Assert.Equal("HARBOR", unlock.text_StageName.text);
			Assert.Null(Page("GameResult/GameResultPage"));

			// Each quit on the unlock page brings up the next pop-up; after the second, the result
			// page appears.
			Run("click GameUnlockPage/quitTexture", "wait 1");
			Assert.Equal("SURVIVAL", unlock.text_GameMode.text);
			Assert.Equal("DOWNTOWN", unlock.text_StageName.text);
			Run("click GameUnlockPage/quitTexture", "wait 1");
			Assert.Null(Page("GameUnlockPage"));
			Assert.NotNull(Page("GameResult/GameResultPage"));
			Assert.True(Result.isStageChanged);
			// Compared with the seeded value, the first entry of the first group and the second
			// entry of the third group went from 0 to 1.
			Assert.Equal("1,0,0;0,0;10,1,0", PlayerPrefs.GetString("MainLevelData"));

			Run("click buttonTextures4", "wait 1");
			Assert.Equal("Stage2", Application.loadedLevelName);
			Assert.DoesNotContain("Exception", Log);
		}

		[Fact]
		public void TheRatingPopUpComesAfterEnoughWinsAndRatingGivesTheBonusOnce()
		{
			// PassingCount 1, plus this win, is enough for the rating pop-up to come before the
			// result page.
			PlayerPrefs.SetInt("PassingCount", 1);
			StartLevel();
			Run("send GameControl levelEnd false", "wait 1");
			Assert.NotNull(Page("GameRatingPage"));
			int money = ConstInstance.getPlayerMoney();
			Run("click okTexture", "frames 1");
			Assert.Null(Page("GameRatingPage"));
			Assert.NotNull(Page("GameResult/GameResultPage"));
			Assert.Equal(money + GameRatingHandler.RATING_BONUS, ConstInstance.getPlayerMoney());
			Assert.Equal(1, PlayerPrefs.GetInt("HasRatingBonus"));
			Assert.Contains("OpenURL", Log);
		}

		[Fact]
		public void AWinOffersTheSurvivalUnlockWhichEndsUnpaidAndADeathOffersArmourBeforeTheResultPage()
		{
			// The flag is static, so the finally block puts it back even when an assertion fails.
			ConstInstance.useVELNENO_IAP = true;
			try
			{
				StartLevel();
				Run("send GameControl levelEnd false", "frames 2");
				IAPConfirmHandler2 confirm = Find<IAPConfirmHandler2>();
				Assert.True(confirm.viewObject.activeSelf);
				// okTexture starts the purchase, which ends unpaid within the two-second wait, so
				// the survival stage stays locked.
				Run("click okTexture", "wait 2");
				Assert.False(confirm.viewObject.activeSelf);
				Assert.Contains("ends unpaid", Log);
				Assert.Equal(0, ConstInstance.MainLevelData[(int)MainLevelDataType.Survival][0]);
				Assert.False(IAPData.instance.getItemStatus(IAPData.Item_VELNENO_UnlockSurvival1));

				// A death offers armour on the level's suggestion page; Continue shows the result page again.
				Start("Stage1");
				Assert.Null(Page("SuggestArmorPage"));
				// A death brings the armour suggestion page first, and the result page waits
				// behind it.
				Run("send GameControl levelEnd true", "frames 2");
				Assert.NotNull(Page("SuggestArmorPage/Armor0"));
				Assert.Null(Page("GameResult/GameResultPage"));
				Run("click SuggestArmorPage/continueTexture", "frames 1");
				Assert.Null(Page("SuggestArmorPage"));
				Assert.NotNull(Page("GameResult/GameResultPage"));
				Assert.DoesNotContain("suggestArmorPage", Log);
			}
			finally { ConstInstance.useVELNENO_IAP = false; }
		}
	}
}
