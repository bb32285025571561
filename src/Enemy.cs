/// <summary>
/// Names eight enemy kinds, numbered from FlyTrap at 0 to DragonSnake at 7.
/// </summary>
public enum Enemy
{
	FlyTrap,
	Kamakazi,
	Arbalest,
	Gyre,
	Turret,
	TwinHead,
	BreathingGuy,
	DragonSnake
}
