/// <summary>
/// Contract for turning a controller on or off, with an optional string parameter when disabling.
/// </summary>
public interface IController
{
	void EnableController();

	void DisableController();

	void DisableController(string param);
}
