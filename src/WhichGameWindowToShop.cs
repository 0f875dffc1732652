/// <summary>
/// HallToShop is 0, so an unset value returns the shop to the hall.
/// </summary>
public enum WhichGameWindowToShop
{
	HallToShop,
	LevelChooseToShop,
	LevelChallengeToShop
}
