/*
 * Spins the object each frame by angleSpeed degrees per axis, so the rate follows frame rate.
 */
using UnityEngine;

using DeepThought;

public class GameItem_Rotator : GameItem 
{
	public Vector3 angleSpeed = new Vector3();

	public void Update()
	{
		transform.Rotate(angleSpeed);	
	}
}
