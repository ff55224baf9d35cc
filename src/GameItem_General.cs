using UnityEngine;

using DeepThought;

/// <summary>
/// Scene item driven by events: it turns toward a target yaw, keeps blending a named animation, and
/// shows or hides its renderers. receiveEvent stores the settings, and Update applies them each
/// frame.
/// </summary>
public class GameItem_General : GameItem 
{
	public float spinSpeed = 5f;
	private float targetYAngle;
	private bool doSpinShortestAngle = true;
	
	private string animName = string.Empty;
	
	
	private void Start() 
	{
		targetYAngle = transform.eulerAngles.y;
	}
	
	
	private void Update() 
	{
		if (animName.Length > 0 && animation != null) animation.Blend(animName);
		if (targetYAngle != transform.eulerAngles.y)
		{
			Vector3 newAngle = transform.eulerAngles;
			
			// The step grows with the remaining gap, so the turn slows as it closes in: a 90
			// degree gap at spinSpeed 5 and 0.02 s per frame moves 9 degrees.
			float magicFloat = Time.deltaTime * Mathf.Abs(targetYAngle - transform.eulerAngles.y) * spinSpeed;
			// MoveTowardsAngle wraps around 360 and takes the short way; MoveTowards moves along
			// the raw number line.
			if (doSpinShortestAngle)
			{
				newAngle.y = Mathf.MoveTowardsAngle(transform.eulerAngles.y, targetYAngle, magicFloat);
			}
			else
			{
				newAngle.y = Mathf.MoveTowards(transform.eulerAngles.y, targetYAngle, magicFloat);
			}
			transform.eulerAngles = newAngle;
		}
	}
	
	public override void receiveEvent( TreeItem eventTreeItem )
	{
		string eventName = eventTreeItem.getItem("event").Value.String;
		switch( eventName )
		{
			case "targetAngle":
				targetYAngle = eventTreeItem.getItem("angle").Value.Float;
				if (eventTreeItem.getItem("speed") != null) spinSpeed = eventTreeItem.getItem("speed").Value.Float;
				if (eventTreeItem.getItem("doSpinShortestAngle") != null)
				{
					doSpinShortestAngle = eventTreeItem.getItem("doSpinShortestAngle").Value.Bool;
				}
				else
				{
					// A targetAngle event without this flag restores shortest-angle turning rather
					// than keeping the previous choice.
					doSpinShortestAngle = true;
				}
				break;
		
			case "playAnim":
				animName = eventTreeItem.getItem("anim").Value.String;
				animation.Play(animName);
				break;
			
			case "hide":
				hide();
				break;
			case "show":
				show();
				break;
		}
		
		// pass on the event to my components
		base.receiveEvent( eventTreeItem );
	}
	

	public void hide()
	{
		setVisible(false);
	}
	public void show()
	{
		setVisible(true);
	}
	
	private void setVisible(bool isVisible)
	{
		// With no renderer of its own, all renderers found in the children are toggled together.
		if (renderer == null)
		{
			Renderer[] rs = GetComponentsInChildren<Renderer>();
			foreach (Renderer r in rs)
			{
				r.enabled = isVisible;
			}
		}
		else
		{
			renderer.enabled = isVisible;
		}
	}
}
