/*
 * A doubly linked path node that has a transform and an AI wait time.
 */
using UnityEngine;

public interface IPathNode
{
	IPathNode Next { get; set; }

	IPathNode Prev { get; set; }

	float getAIWaitTime();

	Transform getTransform();

	string Name { get; }
}
