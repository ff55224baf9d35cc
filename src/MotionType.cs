/// <summary>
/// Four motion kinds: circular, cutting, brushing and blow-drying.
/// </summary>
public enum MotionType
{
	CIRCULAR,
	CUTTING,
	BRUSHING,
	BLOWDRYING
}
