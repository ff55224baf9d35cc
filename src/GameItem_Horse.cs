/*
 * Drives a rigged horse's appearance from a HorseData record. The body, hair and blanket setters
 * store the value and also load numbered materials from Resources or tint them with colours from
 * the game controller's palettes. The saddle and accessory setters store their value, and the
 * accessory setter also switches child objects on and off. updateBody pushes a whole record
 * through these setters, and receiveEvent maps scene events onto them and onto show, hide and
 * animation state. Rig parts are found by name substring and cached on first use.
 */
using UnityEngine;
using System.Collections.Generic;

using DeepThought;

public class GameItem_Horse : GameItem 
{
	protected string ANIM_IDLE = "idle";
	protected string ANIM_ACTIVE = "active";
	
	private GameObject horse;
	private GameObject body;
	private GameObject blanket;
	
	protected FriendsGameSceneFacade gameSceneFacade;
    protected GameControllerFacade   gameControllerFacade;
	protected GameItem_CameraManager cameraManager;
	protected AudioFacade            audioFacade;
	
	protected string state = string.Empty;
	protected string animationName = "active";
	protected string finishedEventName = string.Empty;
	
	protected string friendsShaderName = "Custom/FriendsShader";


	// HORSEDATA
	protected HorseData horseData;


	protected string accessoryName = string.Empty;
	
	/// <summary>
	/// Initalize the game item
	/// </summary>
	/// <param name="treeItemReference">Tree item reference to the game item</param>
	public override void init( TreeItem treeItemReference )
	{
		base.init( treeItemReference );
        gameControllerFacade = Facades<GameControllerFacade>.Instance;
        
    	gameSceneFacade = Facades<FriendsGameSceneFacade>.Instance;
		audioFacade = Facades<AudioFacade>.Instance;
		audioFacade.doBubbleSort = false;
		
		// no cameraManager in the minigame so set this to null
		cameraManager = null;
	}

	private void Start() 
	{
		
	}
	
	
	private void Update() 
	{
	}


	public void hideSaddleAndAccessories()
	{
		activateBodyPart("A_", false);
		activateBodyPart("Saddle", false);
	}

	public void updateBody(HorseData _horseData)
	{
		hideSaddleAndAccessories();
		
		BodyID = _horseData.bodyID;
		// BodyColourID re-applies BodyID, so the body material variant ends up matching the new
		// colour.
		BodyColourID = _horseData.bodyColourID;
		
		HairID = _horseData.hairID;
		HairColourID = _horseData.hairColourID;
		
		SaddleID = _horseData.saddleID;
		SaddleColourID = _horseData.saddleColourID;
		
		BlanketID = _horseData.blanketID;
		BlanketColourID = _horseData.blanketColourID;
		
		AccessoryName = _horseData.accessoryName;
	}
	
	/// <summary>
	/// Matches by substring of the child's name, so a prefix such as "A_" switches off every
	/// accessory at once.
	/// </summary>
	public void activateBodyPart(string bodyPartName, bool isActive)
	{
		List<GameObject> gos = findAllChildrenWhosNameIncludes(gameObject, bodyPartName);
		if (gos != null)
		{
			foreach (GameObject go in gos)
			{
				go.active = isActive;
			}
		}
	}
	
	
	/// <summary>
	/// Debug helper that logs each child whose name contains bodyPartName.
	/// </summary>
	public void reportBodyPart(string bodyPartName)
	{
		Debug.LogError("Looking for.... "+bodyPartName+ " in "+gameObject.name);
		
		List<GameObject> gos = findAllChildrenWhosNameIncludes(gameObject, bodyPartName);
		if (gos != null)
		{
			foreach (GameObject go in gos)
			{
				Debug.LogWarning(go.name);
			}
		}
	}
	
	/// <summary>
	/// Cross-fades the rig to animationName; setState only stores the name, so a caller must invoke
	/// this, as the race horse does every frame.
	/// </summary>
	protected void updateAnimation()
	{
		Horse.animation.CrossFade(animationName);
	}
	
	/// <summary>
	/// Receives events from the event dispatcher
	/// </summary>
	/// <param name="eventTreeItem">TreeItem containing relevent information about the event</param>
	public override void receiveEvent( TreeItem eventTreeItem )
	{
		string eventName = eventTreeItem.getItem("event").Value.String;
		switch( eventName )
		{
			case "hideSaddleAccessories":
				hideSaddleAndAccessories();
			break;
	
			case "setAccessory":
				AccessoryName = eventTreeItem.getItem("accessory").Value.String;
				break;
			
			case "setColour":
				if (eventTreeItem.getItem("bodyColourID") != null) BodyColourID = eventTreeItem.getItem("bodyColourID").Value.Int;
				if (eventTreeItem.getItem("hairColourID") != null) HairColourID = eventTreeItem.getItem("hairColourID").Value.Int;
				break;
				
			case "setState":
				state = eventTreeItem.getItem("state").Value.String;
				animationName = eventTreeItem.getItem("animation").Value.String;
				break;
				
			case "updateHorseData":
				updateBody(gameControllerFacade.HorseData);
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

	public int BodyID
	{
		get { return HorseData.bodyID; }
		set 
		{
			// There are two material variants per body. id is value*2, minus one when the colour
			// is 1 or 7 and id is positive. For example, value 3 with colour 7 loads Body05, with
			// colour 2 it loads Body06, and value 0 always loads Body00.
			int id = value * 2;
			if (id > 0)
			{
				if (BodyColourID == 1 || BodyColourID == 7) id--;
			}
			string file = "HorseMaterials/Body"+id.ToString("00");
			Material mat = (Material)Resources.Load(file, typeof(Material));
			Body.renderer.materials[0].CopyPropertiesFromMaterial(mat);
			
			HorseData.bodyID = value;
		}
	}
	
	
	
	public int BodyColourID
	{
		get { return HorseData.bodyColourID; }
		
		set 
		{
			HorseData.bodyColourID = value;
			// The colour is stored first so the BodyID setter, re-run here with the same ID, picks
			// the variant for the new colour before the tint is applied.
			BodyID = BodyID;
			Body.renderer.materials[0].SetColor("_ClothingColor", gameControllerFacade.horseBodyPalette.getColor(value));
		}
	}
	
	public int HairID
	{
		get { return HorseData.hairID; }
		set 
		{
			
			
			// Reloads the hair material only when the ID changes; hair lives in material slot 2 of
			// the body renderer.
			if (HorseData.hairID != value)
			{
				string file = "HorseMaterials/Hair"+value.ToString("00");
				Material mat = (Material)Resources.Load(file, typeof(Material));
				Body.renderer.materials[2].CopyPropertiesFromMaterial(mat);
			}
			HorseData.hairID = value;
		}
	}
	
	public int HairColourID
	{
		get { return HorseData.hairColourID; }
		
		set 
		{
			HorseData.hairColourID = value;
			
			
			Body.renderer.materials[2].SetColor("_ClothingColor", gameControllerFacade.horseHairPalette.getColor(value));
		}
	}
	
	
	
	
	
	/// <summary>
	/// Saddle values are only recorded; no material or object is changed here.
	/// </summary>
	public int SaddleID
	{
		get { return HorseData.saddleID; }
		set 
		{
			HorseData.saddleID = value;
		}
	}
	
	public int SaddleColourID
	{
		get { return HorseData.saddleColourID; }
		set 
		{
			HorseData.saddleColourID = value;
		}
	}
	
	
	
	public int BlanketID
	{
		get { return HorseData.blanketID; }
		set 
		{
			// As with hair, the blanket material is reloaded only when the ID changes.
			if (HorseData.blanketID != value)
			{
				string file = "HorseMaterials/Blanket"+value.ToString("00"); 
				Material mat = (Material)Resources.Load(file, typeof(Material));
				Blanket.renderer.materials[0].CopyPropertiesFromMaterial(mat);
			}
			
			HorseData.blanketID = value;
		}
	}
	
	public int BlanketColourID
	{
		get { return HorseData.blanketColourID; }
		
		set 
		{
			HorseData.blanketColourID = value;
			
			
			Blanket.renderer.materials[0].SetColor("_ClothingColor", gameControllerFacade.horseBlanketPalette.getColor(value));
		}
	}
	
	
	
	public string AccessoryName
	{
		get { return HorseData.accessoryName; }
		set 
		{
			// All accessories are switched off first. An empty name leaves none showing; otherwise
			// every child whose name contains the name is enabled.
			activateBodyPart("A_", false);
			HorseData.accessoryName = value;
			if (this.HorseData.accessoryName.Length>0)
			{
				activateBodyPart(this.HorseData.accessoryName, true);
			}
		
		}
	}
	public HorseData HorseData
	{
		get 
		{
			// Created on first read, so the getters and setters work before any record is
			// assigned.
			if (horseData == null) horseData = new HorseData();
			return horseData; 
		}
		set { horseData = value; }
	}
	
	//////////////////////////////////////////////
	
	protected GameObject Body
	{
		get 
		{ 
			if (body == null)
			{
				// Caches the first child under the rig whose name contains "root"; at least one
				// such child must exist.
				body = findAllChildrenWhosNameIncludes(Horse, "root")[0];
			}
			return body;
		}
		
		set { body = value; }
	}
	
	protected GameObject Horse
	{
		get 
		{ 
			if (horse == null)
			{
				horse = findAllChildrenWhosNameIncludes(gameObject, "HorseRigged")[0];
			}
			return horse; 
		}
		
		set { horse = value; }
	}
	
	protected GameObject Blanket
	{
		get 
		{ 
			if (blanket == null)
			{
				blanket = findAllChildrenWhosNameIncludes(Horse, "Blanket")[0];
			}
			return blanket; 
		}
		
		set { blanket = value; }
	}
}
