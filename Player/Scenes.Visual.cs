/*
 * Builds small test scenes for the screen and visual scripts, each registered under a Scene
 * attribute with a name and number. Every scene method only creates objects, sets positions,
 * insets, materials and meshes, and wires the script's fields. The scripts themselves then run on
 * the frames the Player steps. A few helpers build pieces the scenes share: a GUITexture placed by
 * pixel inset, a renderer with its own named material, and a 1x1 quad mesh.
 */
using UnityEngine;

namespace Player
{
	/// <summary>
	/// Screen and visual components (J13), each in a scene named after its class, as no code loads one for them.
	/// GUI layouts are given as the editor holds them: in pixels of the 960x640 design screen, on a texture at
	/// viewport (0, 0) with zero scale. `show OBJECT` prints what each computed.
	/// </summary>
	public static partial class Scenes
	{
		/// <summary>A GUITexture laid out by its pixel inset alone (viewport origin, zero scale), as the scaling scripts expect.</summary>
		static GUITexture Design(GameObject go, float x, float y, float w, float h)
		{
			GUITexture g = Texture(go);
			// A zero position puts the texture at the viewport's lower-left corner, so x and y of
			// the inset are pixels from there.
			go.transform.position = Vector3.zero;
			g.pixelInset = new Rect(x, y, w, h);
			return g;
		}

		/// <summary>A renderer with a material of its own, named, on the given shader.</summary>
		static Renderer Renderer(GameObject go, string material, string shader)
		{
			Renderer r = Add<MeshRenderer>(go);
			// Each renderer gets a new material, so that colour or UV changes made by one object's
			// script do not reach another. The name is what `show` prints.
			r.material = new Material(Shader.Find(shader)) { name = material };
			return r;
		}

		/// <summary>A 1x1 quad in the XY plane facing -Z (towards a camera at the origin looking along +Z).</summary>
		static Mesh Quad()
		{
			// Both triangles, 0-2-1 and 0-3-2, run clockwise as seen from -Z. Unity treats that as
			// the front face, which agrees with the normals pointing back. The UVs map each corner
			// to the matching texture corner.
			return new Mesh
			{
				name = "Quad",
				vertices = new[] { new Vector3(-0.5f, -0.5f, 0), new Vector3(0.5f, -0.5f, 0), new Vector3(0.5f, 0.5f, 0), new Vector3(-0.5f, 0.5f, 0) },
				normals = new[] { Vector3.back, Vector3.back, Vector3.back, Vector3.back },
				uv = new[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(1, 1), new Vector2(0, 1) },
				triangles = new[] { 0, 2, 1, 0, 3, 2 },
			};
		}

		/// <summary>The loading panel's full-screen background (Boot's global object), scaled to the screen and cropped at the centre.</summary>
		static void LoadingBackground(GUITexture bg)
		{
			bg.transform.position = Vector3.zero;
			bg.pixelInset = new Rect(0, 0, 960, 640);
			Add<AdjustGUIOnScreenScript>(bg.gameObject).cropMode = AdjustGUIOnScreenScript.CropMode.Center;
		}

		[Scene("AdjustGUIOnScreenScript", 700)]
		static void AdjustGUIOnScreenScriptScene()
		{
			GameObject root = Root("Layout");
			Design(Child(root, "Background"), 0, 0, 960, 640);
			// Design returns the GUITexture, so the child is looked up again by name to add the
			// script to it.
			Add<AdjustGUIOnScreenScript>(root.transform.Find("Background").gameObject).cropMode = AdjustGUIOnScreenScript.CropMode.Center;
			Design(Child(root, "Button"), 720, 40, 160, 60);
			// Button keeps every setting of the script at its default.
			Add<AdjustGUIOnScreenScript>(root.transform.Find("Button").gameObject);
			// In a 640-high design screen, the inset spans 40 to 140 across and 520 to 620 up,
			// which is the top-left corner.
			Design(Child(root, "Icon"), 40, 520, 100, 100);
			AdjustGUIOnScreenScript icon = Add<AdjustGUIOnScreenScript>(root.transform.Find("Icon").gameObject);
			icon.localScale = 0.5f;
			icon.scaleAligmentType = AdjustGUIOnScreenScript.Scale_Alignment.left_up;
			GUIText label = Text(root, "Label");
			label.transform.position = Vector3.zero;
			label.text = "MISSION 1";
			// An x of 480 is the horizontal centre of 960, and a y of 600 is 40 pixels below the
			// top of 640.
			label.pixelOffset = new Vector2(480, 600);
			label.font = new Font { name = "Font/Normal_36" };
			// adjustType is set to guiText because this object carries a GUIText and no
			// GUITexture.
			Add<AdjustGUIOnScreenScript>(label.gameObject).adjustType = AdjustGUIOnScreenScript.AdjustComponent.guiText;
		}

		[Scene("GuiRatioFixer", 701)]
		static void GuiRatioFixerScene()
		{
			GUITexture bar = Texture(Root("Bar"));
			bar.transform.position = new Vector3(0.5f, 0.9f, 0);
			bar.transform.localScale = new Vector3(0.25f, 0.1f, 1);
			// With an empty inset, the size comes from position and scale alone. That is a quarter
			// of the screen wide and a tenth high: 240x64 on 960x640, centred at 90% of the
			// height.
			bar.pixelInset = new Rect();
			Add<GuiRatioFixer>(bar.gameObject);
		}

		[Scene("AdjustSniperCamera", 702)]
		static void AdjustSniperCameraScene()
		{
			GameObject cam = Root("SniperCamera");
			Add<Camera>(cam);
			AdjustSniperCamera sniper = Add<AdjustSniperCamera>(cam);
			sniper.sniperCrossHair = Texture(cam, "sniperCrossHair");
			sniper.sniperCrossHair.transform.position = new Vector3(0.5f, 0.5f, 0);
			// An inset of -80 to +80 centres the 160-pixel cross-hair on the viewport centre set
			// just above.
			sniper.sniperCrossHair.pixelInset = new Rect(-80, -80, 160, 160);
			AdjustGUIOnScreenScript aim = Add<AdjustGUIOnScreenScript>(sniper.sniperCrossHair.gameObject);
			aim.usePivot = true;
			aim.aligmentPivot = new Vector2(160, 160);
			aim.scaleAligmentType = AdjustGUIOnScreenScript.Scale_Alignment.pivot;
		}

		[Scene("AdjustFontSize", 703)]
		static void AdjustFontSizeScene()
		{
			GameObject root = Root("Texts");
			Add<AdjustFontSize>(Text(root, "Title").gameObject).FontColor = Color.yellow;
			// Title changes only the colour and Note only the size, so each setting shows on its
			// own object.
			Add<AdjustFontSize>(Text(root, "Note").gameObject).FontSize = 2;
		}

		[Scene("AdjustFontSizeNew", 704)]
		static void AdjustFontSizeNewScene()
		{
			GameObject root = Root("Texts");
			Add<AdjustFontSizeNew>(Text(root, "Score").gameObject);
			AdjustFontSizeNew name = Add<AdjustFontSizeNew>(Text(root, "Name").gameObject);
			name.fontKind = AdjustFontSizeNew.CUSTOMFONT_KIND.Normal;
			name.FontSize = 1;
			name.isUseColor = true;
			name.FontColor = Color.green;
		}

		[Scene("DynamicAdjustGUITexture", 705)]
		static void DynamicAdjustGUITextureScene()
		{
			Add<DynamicAdjustGUITexture>(Design(Root("Panel"), 0, 0, 64, 64).gameObject).textureRect = new[] { new Rect(100, 100, 300, 200), new Rect(107, 120, 320, 240) };
		}

		[Scene("DynamicAssignGUITexture", 706)]
		static void DynamicAssignGUITextureScene()
		{
			Fill(Add<DynamicAssignGUITexture>(Texture(Root("Logo")).gameObject), ("guiTextures", 4), ("guiTexturesOther", 4));
		}

		[Scene("AdjustGUITexture", 707)]
		static void AdjustGUITextureScene()
		{
			Fill(Add<AdjustGUITexture>(Texture(Root("Flag")).gameObject), ("guiTextures", 3));
		}

		[Scene("AnimatedTextureUV", 708)]
		static void AnimatedTextureUVScene()
		{
			GameObject once = Root("Explosion");
			Renderer(once, "explosion_sheet", "Particles/Additive");
			Add<AnimatedTextureUV>(once);
			GameObject loop = Root("Fire");
			Renderer(loop, "fire_sheet", "Particles/Additive");
			// Explosion keeps the script's defaults, while Fire is set to loop at 8 frames per
			// second.
			AnimatedTextureUV fire = Add<AnimatedTextureUV>(loop);
			fire.playOnce = false;
			fire.framesPerSecond = 8;
		}

		[Scene("ColorAutoChange", 709)]
		static void ColorAutoChangeScene()
		{
			Add<ColorAutoChange>(Texture(Root("ProductButton")).gameObject);
		}

		[Scene("Animated3DText", 710)]
		static void Animated3DTextScene()
		{
			GameObject enemy = Root("Enemy");
			enemy.transform.position = new Vector3(2, 1, 10);
			GameObject text = Root("ScoreText");
			Renderer(text, "Font Material", "GUI/Text Shader");
			Animated3DText a = Add<Animated3DText>(text);
			a.targetTransform = enemy.transform;
			a.posShift = new Vector3(0, 1, 0);
			a.FontColor = Color.yellow;
		}

		[Scene("AnimatedCameraMask", 711)]
		static void AnimatedCameraMaskScene()
		{
			GameObject cam = Root("MaskCamera");
			Add<Camera>(cam);
			AnimatedCameraMask mask = Add<AnimatedCameraMask>(cam);
			GameObject red = Child(cam, "customMask");
			Renderer(red, "mask_red", "Transparent/Diffuse");
			mask.customMask = red.transform;
			GameObject black = Child(cam, "customBlackMask");
			Renderer(black, "mask_black", "Transparent/Diffuse");
			mask.customBlackMask = black.transform;
		}

		[Scene("AnimationSpeed", 712)]
		static void AnimationSpeedScene()
		{
			GameObject soldier = Root("Soldier");
			Animation anim = Add<Animation>(soldier);
			anim.clip = new AnimationClip { name = "walk" };
			// Adding the clip under its own name lets anim["walk"] find it as well.
			anim.AddClip(anim.clip, "walk");
			AnimationSpeed speed = Add<AnimationSpeed>(soldier);
			speed.animationTarget = anim;
			speed.speed = 1.5f;
		}

		[Scene("AIAnimation_Base", 713)]
		static void AIAnimationBaseScene()
		{
			GameObject enemy = Root("Enemy");
			Animation anim = Add<Animation>(enemy);
			foreach (string clip in new[] { "idle_back", "idle_face", "run_back", "run_face", "death_back", "death_face" })
				anim.AddClip(new AnimationClip { name = clip, length = clip.StartsWith("death") ? 2f : 1f }, clip);
			// The default clip is taken back by name from the Animation, so it is the same clip
			// object that was added.
			anim.clip = anim["idle_face"].clip;
			Add<EnemyAnimation>(enemy);
		}

		/// <summary>As an enemy's script sets up its clips: the deaths play once, idling and running loop.</summary>
		class EnemyAnimation : AIAnimation_Base
		{
			/// <summary>
			/// These are positions in the clip list added in AIAnimationBaseScene. Positions 4 and
			/// 5 are death_back and death_face; 0 to 3 are the idle and run clips.
			/// </summary>
			public override void setOnceState() { onceStates = new[] { 4, 5 }; }
			public override void setLoopState() { loopStates = new[] { 0, 1, 2, 3 }; }
		}

		[Scene("FollowShadow", 714)]
		static void FollowShadowScene()
		{
			GameObject soldier = Root("Soldier");
			soldier.transform.position = new Vector3(2, 1.5f, 3);
			// Shadow is a child of the soldier, and its script is pointed at that parent.
			GameObject shadow = Child(soldier, "Shadow");
			Renderer(shadow, "shadow", "Particles/Multiply");
			Add<FollowShadow>(shadow).targetTransform = soldier.transform;
		}

		[Scene("FollowTransform", 715)]
		static void FollowTransformScene()
		{
			GameObject target = Root("Target");
			target.transform.position = new Vector3(1, 2, 3);
			// A 90-degree turn about Y makes the target's forward point along +X.
			target.transform.rotation = Quaternion.Euler(0, 90, 0);
			FollowTransform follow = Add<FollowTransform>(Root("Follower"));
			follow.targetTransform = target.transform;
			follow.faceForward = true;
		}

		[Scene("SelfIlluminLV", 716)]
		static void SelfIlluminLVScene()
		{
			Renderer(Root("Lamp"), "lamp", "Self-Illumin/Diffuse");
			// GameObject.Find looks the object up by name after Root has created it. Lamp is on a
			// self-illuminated shader and Wall on plain Diffuse, so the script meets both kinds.
			Add<SelfIlluminLV>(GameObject.Find("Lamp"));
			Renderer(Root("Wall"), "wall", "Diffuse");
			Add<SelfIlluminLV>(GameObject.Find("Wall"));
		}

		[Scene("CombineChildren", 717)]
		static void CombineChildrenScene()
		{
			GameObject building = Root("Building");
			building.transform.position = new Vector3(0, 0, 10);
			// One material is shared by all three walls, while each wall gets its own new quad
			// mesh.
			Material brick = new Material(Shader.Find("Diffuse")) { name = "brick" };
			for (int i = 0; i < 3; i++)
			{
				GameObject wall = Child(building, "Wall" + i);
				// The walls stand at x = -1, 0 and 1, one unit apart, and each is 1 wide. They
				// therefore meet edge to edge at z = 10.
				wall.transform.position = new Vector3(i - 1, 0, 10);
				Add<MeshFilter>(wall).sharedMesh = Quad();
				Add<MeshRenderer>(wall).sharedMaterial = brick;
			}
			Add<CombineChildren>(building);
		}

		[Scene("TestHUD", 718)]
		static void TestHUDScene()
		{
			// Fill hands back the component it filled, so the flag can be set on it directly.
			Fill(Add<TestHUD>(Root("HUD"))).showSYSTEM_MEMORY = true;
		}

		[Scene("showDebugObject", 719)]
		static void ShowDebugObjectScene()
		{
			GameObject root = Root("DebugObjects");
			showDebugObject debug = Add<showDebugObject>(root);
			debug.debugObjects = new[] { Texture(root, "DebugPanel").gameObject, Texture(root, "DebugButton").gameObject };
		}

		[Scene("SurveyInfo", 720)]
		static void SurveyInfoScene()
		{
			SurveyInfo survey = Fill(Add<SurveyInfo>(Root("SurveyInfo")));
			survey.surveyInfo_BG.enabled = false;
			survey.surveyInfo_Text.enabled = false;
		}

		[Scene("PlayMovie", 721)]
		static void PlayMovieScene()
		{
			Fill(Add<PlayMovie>(Root("PlayMovie")));
		}

		[Scene("HitTest", 722)]
		static void HitTestScene()
		{
			GameObject cam = Root("Main Camera");
			// The MainCamera tag is what Camera.main looks for.
			cam.tag = "MainCamera";
			Add<Camera>(cam);
			GameObject wall = Root("Wall");
			wall.transform.position = new Vector3(0, 0, 5);
			// The quad collider is scaled to span -2 to 2 in x and y at z = 5. A ray from the
			// camera at the origin, through the viewport centre where the HitTest texture sits,
			// meets it at (0, 0, 5).
			wall.transform.localScale = new Vector3(4, 4, 1);
			Add<MeshCollider>(wall).sharedMesh = Quad();
			GameObject hit = Root("HitTest");
			Texture(hit);
			hit.transform.position = new Vector3(0.5f, 0.5f, 0);
			Add<HitTest>(hit);
		}

		[Scene("DialogMessageTo", 723)]
		static void DialogMessageToScene()
		{
			Fill(Add<DialogMessageTo>(Root("DialogMessageTo")));
		}
	}
}
