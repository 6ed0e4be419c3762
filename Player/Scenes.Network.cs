namespace Player
{
	public static partial class Scenes
	{
		/// <summary>The character screen that GameController.next_scene(2) loads once the login server lets the
		/// player in. The first commit has none of its components: CharacterS is driven by GameController.</summary>
		[Scene("CharacterSceen", 40)]
		static void CharacterSceen()
		{
		}

		/// <summary>The buildings screen that GameController.next_scene(3) loads once the game server lets the player
		/// in. The first commit has none of its components: BuildingsS is driven by GameController.</summary>
		[Scene("BuildingsSceen", 41)]
		static void BuildingsSceen()
		{
		}
	}
}
