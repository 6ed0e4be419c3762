/*
 * Checks layout scaling, sprite-sheet animation, enemy clip settings, colour pulsing, focus
 * navigation, renderer helpers, mesh combining and hit testing, each by starting a small scene and
 * reading back engine state. OnScreen changes the static screen size around a block. It always
 * restores 960x640 and scale 1 afterwards, so the other tests run at the design size.
 */
using System;
using Paladin.Util;
using UnityEngine;
using UnityEngine.Host;
using Xunit;

namespace Game.Tests
{
	public class VisualTests : SceneTest
	{
		static GameObject Object(string name) { return GameObject.Find(name); }

		/// <summary>
		/// The finally block restores the size and calls updateScale(1) even when an assertion
		/// inside run fails; otherwise the scale left by one test would skew the next.
		/// </summary>
		static void OnScreen(int width, int height, Action run)
		{
			Screen.width = width; Screen.height = height;
			try { run(); }
			finally
			{
				Screen.width = 960; Screen.height = 640;
				Paladin.Util.ScreenParameter.updateScale(1);
			}
		}

		[Fact]
		public void A960x640LayoutScalesByTheScreenHeightAndCentresOnAWiderScreen()
		{
			OnScreen(1280, 720, () =>
			{
				// 720 / 640 = 1.125; the 960 design is 1080 wide, 100 pixels in from each side.
				Start("AdjustGUIOnScreenScript");
				Assert.Equal(new Rect(100, 0, 1080, 720), Object("Layout/Background").guiTexture.GetScreenRect());
				// Design rect (720, 40, 160, 60) scaled by 1.125 and shifted 100 right: 720 *
				// 1.125 + 100 = 910, 40 * 1.125 = 45, 160 * 1.125 = 180, 60 * 1.125 = 67.5.
				Assert.Equal(new Rect(910, 45, 180, 67.5f), Object("Layout/Button").guiTexture.GetScreenRect());
				// Back in design units this is (480, 600): (640 - 100) / 1.125 = 480, the centre
				// of the 960 layout, and 675 / 1.125 = 600.
				Assert.Equal(new Vector2(640, 675), Object("Layout/Label").guiText.pixelOffset);

				Start("AdjustSniperCamera");
				// A 180-pixel square centred on the 1280x720 screen: (1280 - 180) / 2 = 550 and
				// (720 - 180) / 2 = 270.
				Assert.Equal(new Rect(550, 270, 180, 180), Object("SniperCamera").camera.pixelRect);
				Assert.Equal(new Rect(550, 270, 180, 180), Object("SniperCamera/sniperCrossHair").guiTexture.GetScreenRect());

				Start("Boot");
				Run("wait 0.2");
				// The loading fade's background takes the same scaled and centred rect as the
				// layout background.
				Assert.Equal(new Rect(100, 0, 1080, 720), ConstInstance.instance.levelLoadFade.ui_BG.GetScreenRect());
			});
		}

		[Fact]
		public void ASpriteSheetStepsATileAFrameTimeAndAOneShotSheetEndsInactive()
		{
			Start("AnimatedTextureUV");
			Run("wait 0.6");
			Material fire = Object("Fire").renderer.material, explosion = Object("Explosion").renderer.material;
			// 4 x 2 tiles, rows from the top: the loop at 8 frames a second is on tile 5 at 0.63 s,
			Assert.Equal(new Vector2(0.25f, 0.5f), fire.mainTextureScale);
			Assert.Equal(new Vector2(0.25f, 0f), fire.mainTextureOffset);
			// and the one-shot sheet, its 8 tiles over 2 s, on tile 2 after 0.6 s; then it switches itself off.
			Assert.Equal(new Vector2(0.5f, 0.5f), explosion.mainTextureOffset);
			Run("wait 1.5");
			// GameObject.Find returns null for an inactive object, and Unity's bool conversion
			// treats that null as false.
			Assert.False(GameObject.Find("Explosion"));
		}

		[Fact]
		public void AnEnemysOnceOnlyClipsHoldTheirLastFrameAndALengthIsItsClips()
		{
			Start("AIAnimation_Base");
			Animation anim = Object("Enemy").animation;
			Assert.Equal(WrapMode.ClampForever, anim["death_face"].wrapMode);
			Assert.NotEqual(WrapMode.ClampForever, anim["run_face"].wrapMode);
			Assert.False(anim.isPlaying);
			AIAnimation_Base enemy = Object("Enemy").GetComponent<AIAnimation_Base>();
			Assert.Equal(2f, enemy.getLength(4));
			Assert.DoesNotContain("Exception", Log);
		}

		[Fact]
		public void TheButtonPulseTurnsAtItsBoundsAndStaysBetweenItsColours()
		{
			Start("ColorAutoChange");
			GUITexture button = Object("ProductButton").guiTexture;
			// The starting values are the opposite ends of the range, so the first frame's colour
			// sets both min and max.
			float min = 1, max = 0;
			for (int i = 0; i < 120; i++)
			{
				Run("frames 1");
				min = Math.Min(min, button.color.r);
				max = Math.Max(max, button.color.r);
			}
			Assert.InRange(min, 0.1f, 0.25f);
			Assert.InRange(max, 0.75f, 0.9f);
		}

		[Fact]
		public void TheXperiaFocusSkipsDisabledSlotsAndWrapsBothWays()
		{
			Start("ColorAutoChange");
			XperiaPlayUI ring = ConstInstance.GetXPlayUIObject();
			ring.Init();
			// Four slots in group 0, with slot 2 disabled.
			for (int i = 0; i < 4; i++) ring.Add(new GameObject("slot" + i), 0, i, i != 2);
			ring.SetObjectMaxKind();
			ring.SetObjectMaxIndex(0);
			ring.SetShowEffectObject(0, 1);
			// Starting from index 1, moving forward skips the disabled slot 2 and lands on 3. The
			// next forward move wraps to 0, moving back wraps to 3, and another back move skips 2
			// again and lands on 1.
			ring.NextIndexShowEffectObject(true);
			Assert.Equal(3, ring.Index);
			ring.NextIndexShowEffectObject(true);
			Assert.Equal(0, ring.Index);
			ring.NextIndexShowEffectObject(false);
			Assert.Equal(3, ring.Index);
			ring.NextIndexShowEffectObject(false);
			Assert.Equal(1, ring.Index);

			// Moving to a group whose first slot is off searches that group's own slots.
			ring.Add(new GameObject("row0"), 1, 0, false);
			ring.Add(new GameObject("row4"), 1, 4, true);
			ring.SetObjectMaxKind();
			ring.NextKindShowEffectObject(true);
			Assert.Equal(new[] { 1, 4 }, new[] { ring.Kind, ring.Index });

			// An arrow let go while another key is held stops the move.
			XperiaPlayInput pad = ConstInstance.GetXPlayInputObject();
			Input.PressKey(KeyCode.UpArrow);
			Engine.Frame();
			Assert.True(pad.GetMoveDirectionState());
			Input.PressKey(KeyCode.X);
			Engine.Frame();
			Assert.False(pad.GetMoveDirectionState());
		}

		[Fact]
		public void TheRendererHelpersReadTheRootsColourMakeItOpaqueAgainAndTheGUIFadeTakesItsTime()
		{
			Start("ColorAutoChange");
			Transform root = new GameObject("Root").transform;
			root.gameObject.AddComponent<MeshRenderer>().material.color = Color.red;
			new GameObject("Child").transform.parent = root;
			Assert.Equal(Color.red, Utility.getRenderersColorRecursive(root));

			// Fading to half alpha and then restoring with false must give back the Diffuse shader
			// and full alpha.
			Utility.setRenderersAlphaRecursive(root, 0.5f, true);
			Utility.setRenderersAlphaRecursive(root, 1f, false);
			Assert.Equal("Diffuse", root.renderer.material.shader.name);
			Assert.Equal(1f, root.renderer.material.color.a);

			// A fade from 0 to 1 over 1 s: about 0.5 halfway through, and exactly 1 once the time
			// is past.
			ConstInstance.instance.StartCoroutine(Utility.GUIFade(0f, 1f, 1f));
			Run("wait 0.5");
			Assert.InRange(Utility.guiAlpha, 0.4f, 0.6f);
			Run("wait 1");
			Assert.Equal(1f, Utility.guiAlpha);
		}

		[Fact]
		public void CombinedChildrenBecomeOneMeshInTheParentsSpace()
		{
			Start("CombineChildren");
			Mesh mesh = Object("Building").GetComponent<MeshFilter>().sharedMesh;
			// Three quads of 4 vertices each; each quad's two triangles reuse its vertices, so the
			// indices grow by 4 per quad.
			Assert.Equal(12, mesh.vertexCount);
			Assert.Equal(new[] { 0, 2, 1, 0, 3, 2, 4, 6, 5, 4, 7, 6, 8, 10, 9, 8, 11, 10 }, mesh.triangles);
			Assert.Equal(new Vector3(-1.5f, -0.5f, 0), mesh.vertices[0]);
			Assert.Equal(new Vector3(1.5f, 0.5f, 0), mesh.vertices[10]);
			// Only the combined parent draws; the child renderers are switched off so the walls
			// are not drawn twice.
			Assert.True(Object("Building").renderer.enabled);
			Assert.False(Object("Building/Wall1").renderer.enabled);
		}

		[Fact]
		public void ATouchOnAMeshDrawsTheNormalAtThePointHit()
		{
			Start("HitTest");
			Run("click HitTest");
			Assert.Contains("[draw] ray from (0.0, 0.0, 5.0) along (0.0, 0.0, -1.0)", Log);
		}
	}
}
