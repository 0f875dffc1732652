/// <summary>
/// Four warning kinds, BuyItemWaring to RateApp, taking default values 0 to 3.
/// </summary>
public enum DialogeWarningType{
	BuyItemWaring,
	GoldNotEnoughtWarning,
	InternetWarning,
	RateApp,
}
