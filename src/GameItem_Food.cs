/*
 * Animates a food item that appears after a delay, drops with a bounce onto a fixed floor height,
 * and later flashes and hides. startDrop arms the delay and start position. Update counts the
 * delay down, then shows the item and starts its sparkle particles. After that it applies the
 * fall, keeps a ground shadow sized to the height, and counts down a lifetime taken from the game
 * controller's gameTime. hide is called at the end of the lifetime or on a "hide" event; it drops
 * the item 20 units and stops the particles.
 */
using UnityEngine;

using DeepThought;

public class GameItem_Food : GameItem 
{
	private float velocity;
	private float delay;
	private float lifeTime;
	private bool isDropping;
	public bool isShowing;
	
	private Vector3 startPos;
	
	private GameObject foodSparkle;
	private GameObject shadow;
	private ParticleSystem particles;
	
	public Vector2 shadowScale = new Vector2(0.1f, 0.1f);
	
	private void Start() 
	{
		
	}

	private void Update() 
	{
		if (delay > 0f)
		{
			delay-= Time.deltaTime;
			// The item only appears once the delay runs out; startDrop makes a zero delay one frame.
			if (delay <= 0)
			{
				isShowing = true;
				transform.position = startPos;
				lifeTime = Facades<GameControllerFacade>.Instance.gameTime;
				Particles.emissionRate = 50;
			}
		}
		
		if (delay > 0f ||
			 isShowing == false) return;
		
		Vector3 p = transform.position;
		
		if (isDropping)
		{
			velocity += Time.deltaTime;
			p.y -= velocity;
			if (p.y < 1.35f)
			{
				// Floor at y 1.35: the fall reverses at half speed, so each bounce is weaker, and
				// the sparkle stops on the first contact.
				velocity*=-.5f;
				p.y = 1.35f;
				Particles.emissionRate = 0f;
			}
			transform.position = p;
		}
		
		Vector3 s = Shadow.transform.position;
		s.y = 0.03f;
		Shadow.transform.position = s;
		
		Vector3 s2 = Shadow.transform.localScale;
		// The shadow shrinks with height: f is 1 at the floor and 0 seven units above it, so y
		// 4.85 gives f 0.5.
		float f = 1f - (p.y - 1.35f) / 7f;
		s2.x = shadowScale.x * f;
		s2.z = shadowScale.y * f;
		Shadow.transform.localScale = s2;

		
		lifeTime -= Time.deltaTime;
		if (lifeTime <= 5f)
		{
			Vector3 up = transform.position;
			// For the last five seconds the item jumps between y -20 and 1.5 every 0.0625 s, which
			// makes it blink.
			up.y = (lifeTime % .125f < .0625f) ? -20f : 1.5f;
			transform.position = up;
			if (lifeTime <= 0f)
			{
				hide();
			}
		}
	}
	
	
	///////////////////////////////////////////////////////////
	
	public override void receiveEvent( TreeItem eventTreeItem )
	{
		string eventName = eventTreeItem.getItem("event").Value.String;
		switch( eventName )
		{
			case "hide":
				hide();
				break;
		
		}
		
		// pass on the event to my components
		base.receiveEvent( eventTreeItem );
	}
	
	
	
	public void startDrop(float d, Vector3 p)
	{
			isDropping = true;
			velocity = 0f;
			delay = Mathf.Max(d, Time.deltaTime);
			startPos = p;
	}
	
	public void hide()
	{
		isShowing = false;
		Vector3 p = transform.position;
		p.y-=20;
		transform.position = p;
		Particles.emissionRate = 0f;
	}
	
	///////////////////////////////////////////////////////////
	
	private GameObject FoodSparkle
	{
		get 
		{ 
			if (foodSparkle == null)
			{
				foodSparkle = findAllChildrenWhosNameIncludes(gameObject, "FoodSparkle")[0];
			}
			return foodSparkle; 
		}
		
		set { foodSparkle = value; }
	}
	
	private ParticleSystem Particles
	{
		get 
		{ 
			if (particles == null)
			{
				particles =  FoodSparkle.GetComponent<ParticleSystem>();
			}
			return particles; 
		}
		
		set { particles = value; }
	}
	
	private GameObject Shadow
	{
		get 
		{ 
			if (shadow == null)
			{
				shadow = findAllChildrenWhosNameIncludes(gameObject, "GirlShadowPlane")[0];
			}
			return shadow; 
		}
		
		set { shadow = value; }
	}
}
