/// <summary>
/// Names seven upgrade kinds, numbered from Armor at 0 through Doubleshot at 6.
/// </summary>
public enum Upgrades
{
	Armor,
	WreakingBall,
	Rammer,
	JunkRadar,
	StealthMode,
	EverlastingBullet,
	Doubleshot
}
