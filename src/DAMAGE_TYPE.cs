/// <summary>
/// Lists damage kinds stored as int, with NONE equal to 0.
/// </summary>
public enum DAMAGE_TYPE: int
{
	NONE,
	STONE,
	DIRT,
	SPIKES,
}
