/// <summary>
/// All is 0, the default scope; MyResourceLoader maps each scope to a folder prefix.
/// </summary>
public enum ResourceScope
{
	All,
	TypeData,
	TypeAtlas,
	TypeUI,
	TypeEffect,
	TypeItem,
	TypeTexture
}
