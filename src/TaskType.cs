/// <summary>
/// RequireScore is 0, so an unset TaskType reads as RequireScore.
/// </summary>
public enum TaskType
{
	RequireScore,//达到多分    
	MoreThan9Rings,//连击成功目标环数以上9环
	MoreThan10Ring,//达到目标环数10环
	MissArrowsLessThan,//Miss少于几箭
	HitBullEye,//达到目标环数击中靶心

}
