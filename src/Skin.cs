/// <summary>
/// Lists two skins; Normal is 0, so an unset Skin reads as Normal.
/// </summary>
public enum Skin
{
	Normal,
	GalacticWars
}
