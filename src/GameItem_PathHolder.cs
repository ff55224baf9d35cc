/*
 * Inspector data for a path: ordered nodes, loop flag, first and last node events, time.
 */
using UnityEngine;

using DeepThought;

public class GameItem_PathHolder : GameItem 
{
	public GameItem_PathLocator[] nodes;
	public bool doLoop;
	public string firstNodeEvent = string.Empty;
	public string lastNodeEvent = string.Empty;
	public float time = 3f;
}
