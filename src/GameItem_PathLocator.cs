/*
 * A locator that marks one path node, with an in-use flag and event.
 */
using UnityEngine;

using DeepThought;

public class GameItem_PathLocator : GameItem_Locator 
{
	public bool isInUse;
	public string customEvent = string.Empty;
}
