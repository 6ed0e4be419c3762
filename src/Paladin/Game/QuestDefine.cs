/*
 * Quest button states and quest kinds, each ending in a _MAX count.
 */
namespace Paladin.Game
{
	public enum QUEST_BUTTON_STATE
	{
		QUEST_BTN_CANCEL = 0,
		QUEST_BTN_ACCEPT = 1,
		QUEST_BTN_COMPLETE = 2,
		QUEST_BTN_MAX = 3,
	}

	public enum QUEST_KIND
	{
		QUEST_KIND_PERSONAL = 0,
		QUEST_KIND_ARMY = 1,
		QUEST_KIND_MAX = 2,
	}
}
