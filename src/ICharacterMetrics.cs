/*
 * Read-only queries about a character's speed, direction, jumping, ground contact, targeting and
 * death state.
 */
using UnityEngine;

public interface ICharacterMetrics
{
	float GetWalkSpeed();
	
	float GetSpeed();
	
	Vector3 GetDirection();
	
	int GetStrafeDirection();
	
	bool IsMovingBackwards();
	
	bool IsJumping();
	
	bool IsGrounded();
	
	bool HasJumpReachedApex();
	
	bool IsGroundedWithTimeout();
	
	bool IsControlledDescent();
	
	bool IsTargeting();
	
	bool IsSelfAnimating();
	
	bool IsFacingOpposite();

	bool IsDead();
}
