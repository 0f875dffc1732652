/// <summary>
/// Three in-game dialog kinds, GoldNotEnough through Rate, taking default values 0 to 2.
/// </summary>
public enum InGameWindowDialogeType{
	GoldNotEnough,
	InterNetConnectError,
	Rate,

}
