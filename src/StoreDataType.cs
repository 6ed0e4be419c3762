/// <summary>The parts of the saved game that ConstInstance.storeData stores or loads.</summary>
public enum StoreDataType {
	Rating,
	Equipments,
	PlayerInfo
}
