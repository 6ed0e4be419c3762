namespace NetBase
{
	/// <summary>Command type in a packet's header (its low 3 bits): system commands and the game's own (COMMAND_TYPE).</summary>
	public enum PacketDataEnum
	{
		Command_Sys = 1,
		Command_User = 2,
	}
}
