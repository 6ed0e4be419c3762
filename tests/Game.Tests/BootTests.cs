/*
 * Drives the Boot and MainMenu scenes through the scene harness and checks the level-load fade.
 * While loading, the fade panel, a multi-line tip and a half-faded background are shown. After the
 * next scene is in, the same fade object remains, hidden, with the previous scene recorded. A
 * second load request during a fade is logged and ignored.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class BootTests : SceneTest
	{
		[Fact]
		public void BootFadesInWithATipThenLoadsTheMainMenuAndHidesThePanel()
		{
			Start("Boot");
			LevelLoadFade fade = ConstInstance.instance.levelLoadFade;
			Run("wait 0.2");
			Assert.True(fade.uiPanel.activeSelf);
			Assert.True(fade.uiLabel_Tip.enabled);
			Assert.Contains("\n", fade.uiLabel_Tip.text);
			Assert.InRange(fade.ui_BG.color.a, 0.3f, 0.6f);
			Assert.True(ConstInstance.isFadeLoadingLevel);

			Run("wait 1");
			Assert.Equal("MainMenu", Application.loadedLevelName);
			Assert.Same(fade, ConstInstance.instance.levelLoadFade);
			Assert.False(fade.uiPanel.activeSelf);
			Assert.False(ConstInstance.isFadeLoadingLevel);
			Assert.Equal("Boot", ConstInstance.beforeSceneName);
		}

		[Fact]
		public void ASecondLoadDuringTheFadeIsRefused()
		{
			Start("MainMenu");
			// Both sends run before any wait, so the second request arrives while the first fade
			// is still under way; only the first one's target scene is loaded.
			Run("send levelStart LoadLevel", "send levelStart LoadLevel");
			Assert.Contains("Another FadeAndLoadLevel processed!!!", Log);
			Run("wait 1");
			Assert.Equal("GameLevelSelect", Application.loadedLevelName);
			Assert.Equal("MainMenu", ConstInstance.beforeSceneName);
		}
	}
}
