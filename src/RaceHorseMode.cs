/// <summary>
/// Race phases of a horse: start, racing, jumping, or finished.
/// </summary>
public enum RaceHorseMode
{
	Start,
	Racing,
	Jumping,
	Finished
}
