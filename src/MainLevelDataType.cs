/// <summary>
/// Rows of ConstInstance.MainLevelData: Survival[stage] and Unlock[mini game] are 1 when unlocked,
/// Campaign[stage] is the number of levels of that stage passed (or unlocked by purchase).
/// </summary>
public enum MainLevelDataType {
	Survival,
	Unlock,
	Campaign
}
