using UnityEngine;

/// <summary>
/// Camera control and smooth camera moves. Each time argument is the length of the move.
/// </summary>
public interface ICameraScript
{
	/// <summary>
	/// Toggle the ability to control the camera's rotation via mouse movement
	/// </summary>
	/// <param name="enable">If set to <c>true</c>, the user can control the camera's rotation.</param>
	void SetEnableControl(bool enable);

	/// <summary>
	/// Transition to another camera's position and rotation over a certain time
	/// </summary>
	/// <param name="toCamera">Camera to move to</param>
	/// <param name="positionOnly">Only transition the position if set to <c>true</c></param>
	/// <param name="time">Time to transition to target position and rotation</param>
	void TransitionToMovingCamera(Camera toCamera, bool positionOnly, float time);

	/// <summary>
	/// Transition to another camera's position and rotation over a certain time
	/// </summary>
	/// <param name="toCamera">Camera to move to</param>
	/// <param name="positionOnly">Only transition the position if set to <c>true</c></param>
	/// <param name="time">Time to transition to target position and rotation</param>
	void TransitionTo(Camera toCamera, bool positionOnly, float time);

	/// <summary>
	/// Transition to another position while looking at a target over a certain time
	/// </summary>
	/// <param name="position">Position to move the camera to</param>
	/// <param name="target">Point to look towards</param>
	/// <param name="time">Time to transition to target position and rotation</param>
	void TransitionTo(Vector3 position, Vector3 target, float time);

	/// <summary>
	/// Transition to a target position with the same rotation
	/// </summary>
	/// <param name="position">Position to move the camera to</param>
	/// <param name="time">Time to transition to target position and rotation</param>
	void TransitionTo(Vector3 position, float time);

	/// <summary>
	/// Transition to the initial default position and rotation the camera started with
	/// </summary>
	/// <param name="time">Time to transition to target position and rotation</param>
	void TransitionBack(float time);

	/// <summary>
	/// True while a move started by a TransitionTo or TransitionBack call is still in progress.
	/// </summary>
	bool IsTransitioning();

	/// <summary>
	/// Names the camera to use once the current move ends.
	/// </summary>
	void SetPostTransitionCamera(string name);
}
