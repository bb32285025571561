/// <summary>
/// Names utility kinds; empty is 0, so an unset Utility reads as empty.
/// </summary>
public enum Utility
{
	empty,
	lightWeight,
	thrust,
	bomb,
	moneyMagnet,
	healthMagnet,
	junkRadar
}
