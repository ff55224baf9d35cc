/*
 * A jump obstacle on the race track that judges the race horse's takeoff. On Start it shows one
 * randomly chosen fence and nudges its x position. Update then watches the horse's x and keeps the
 * controller's isInJumpZone flag in step with a window ahead of the fence. It reports success or
 * failure once through tree events; a failure also stops the horse and flashes the fence.
 */
using UnityEngine;
using System.Collections.Generic;

using DeepThought;

public class GameItem_Jump : GameItem 
{
	private GameItem_RaceHorse raceHorse;
	private GameObject fence;
	
	private bool isFlashing;
	
	private float jumpZone = 21f;
	private float jumpZoneWidth = 11f;
	
	private bool isJumping;
	private bool wasJumping;
	
	private bool isNoJump;
	private bool isGood;
	
	private bool isInZone = false;
	
	private void Start() 
	{
		raceHorse = (GameItem_RaceHorse)Facades<GameSceneFacade>.Instance.getGameItemReference("RaceHorse").Value.GameItem;
		
		List<GameObject> gos = findAllChildrenWhosNameIncludes(gameObject, "Fence");
		fence = gos[UnityEngine.Random.Range(0, gos.Count)];
		
		foreach (GameObject go in gos)
		{
			go.SetActiveRecursively(go == fence);
		}
		
		Vector3 lockedPosition = transform.position;
		// Range(int,int) excludes the max, so the offset is a whole number from -5 to 4.
		lockedPosition.x+=UnityEngine.Random.Range(0, 10)-5;
		transform.position = lockedPosition;
		
		// Starting as true means a jump already underway when this item starts is not counted as a
		// takeoff.
		wasJumping = true;
		isNoJump = false;
		isGood = false;
		isInZone = false;
	}
	
	
	
	private void Update() 
	{
		float dx = raceHorse.transform.position.x;
		float thisX = transform.position.x;
		
		if (isFlashing)
		{
			if (dx > thisX)
			{
				fence.SetActiveRecursively(Time.realtimeSinceStartup%.125f < .0625f);
			}
		}
		
		// are we in the jump_zone?
		if (dx < thisX + jumpZone && dx > thisX + jumpZone - jumpZoneWidth)
		{
			isInZone = true;
			Facades<GameControllerFacade>.Instance.isInJumpZone = true;
		}
		else
		{
			// Clears the shared flag only if this jump set it, so leaving one zone does not cancel
			// another jump's zone.
			if (isInZone && Facades<GameControllerFacade>.Instance.isInJumpZone)
			{
				Facades<GameControllerFacade>.Instance.isInJumpZone = false;
			}
			isInZone = false;
		}
		
		// The horse moves toward lower x, so with the fence at x 100 the zone runs from 110 to
		// 121. Above 121 nothing is judged yet, and after one verdict nothing more is.
		if (dx > thisX + jumpZone || isNoJump || isGood)
			return;
		
		isJumping = raceHorse.mode == RaceHorseMode.Jumping;
		
		
		// Only the frame a jump begins counts: a takeoff inside the zone succeeds, a later one
		// fails, and reaching 110 without jumping also fails.
		if (isJumping && !wasJumping)
		{
			if (dx < thisX + jumpZone && dx > thisX + jumpZone - jumpZoneWidth)
			{
				success();
			}
			else
			{
				
				fail();
			}
		}
		else
		if (dx < thisX + jumpZone - jumpZoneWidth)
		{
			fail();
		}
		
		
		wasJumping = isJumping;
	}
	
	private void success()
	{
		isGood = true;
		treeItemReference.dispatchEvent("RaceTrack.jumpSuccess");
	}
	
	private void fail()
	{
		
		treeItemReference.dispatchEvent("RaceTrack.jumpFail");
		
		isFlashing = true;
		
		isNoJump = true;
		raceHorse.failJump();
	}
}
