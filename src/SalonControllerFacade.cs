/*
 * Handles salon sequence events for three scene avatars: the worker, the customer and a sitting
 * avatar. Events rebuild the worker from workerName, swap hair meshes, reset customer defaults and
 * toggle spotlights. Each avatar is looked up through FriendsGameSceneFacade on first use and then
 * cached, so init must run before any avatar property is read.
 */
using UnityEngine;
using DeepThought;

public class SalonControllerFacade : TreeItem {
	
	private GameItem_Avatar workerAvatar;
	private GameItem_Avatar sittingAvatar;
	private GameItem_Avatar customerAvatar;
	
	/// <summary>
	/// The name passed to makeGirlFromAvatar. The overload that takes a parameter replaces it
	/// before rebuilding the worker.
	/// </summary>
	public string workerName = "Nina";
	
	private FriendsGameSceneFacade gameSceneFacade;
	private GameControllerFacade gameControllerFacade;
	
	#region overrides
	
	
	
	public override void init() {
		base.init();
		gameSceneFacade = Facades<FriendsGameSceneFacade>.Instance;
		gameControllerFacade = Facades<GameControllerFacade>.Instance;
	}
	
	
	// Receives Factory events from Sequene Actions.
	public override void receiveEvent(TreeItem eventTreeItem) {
		base.receiveEvent(eventTreeItem);
		
		string eventStr = eventTreeItem.getItem("event").Value.String;
		switch(eventStr) {
		case "setWorkerAvatar" :
			this.setWorkerAvatar();
			break;
		case "updateCustomerHair" :
			// Accepted but does nothing.
			break;
		case "setDefaultHairMesh" :
			this.setHairStyle(string.Empty);
			break;
		case "setWashingHairMesh" :
			this.setWashingHairMesh();
			break;
		case "updateCustomerDefaults" :
			// Resets both hair meshes to the default and the customer's lip colour, and clears the
			// hair accessory on the customer and sitting avatars.
			this.setHairStyle(string.Empty);
			this.CustomerAvatar.avatar.setLipColor(gameControllerFacade.defaultLipColour);
			CustomerAvatar.setHairAccessory(string.Empty);
			SittingAvatar.setHairAccessory(string.Empty);
			break;
		case "turnOnLight" :
			// Expects an "item" child that holds a GameItem_General. Any other item type makes the
			// cast null, and the next line then throws.
			GameItem_General gameItemSpot = eventTreeItem.getItem("item").Value.GameItem as GameItem_General;
			gameItemSpot.light.enabled = true;
			
			break;
		case "turnOffLight" :
			GameItem_General gameItemSpot2 = eventTreeItem.getItem("item").Value.GameItem as GameItem_General;
			gameItemSpot2.light.enabled = false;
			break;
		default:
			break;
		}
	}
	
	public void setWorkerAvatar(string _workerName){
		Debug.Log("Setting Worker: " + _workerName);
		this.workerName = _workerName;
		this.setWorkerAvatar();
	}
	public void setWorkerAvatar(){
		WorkerAvatar.makeGirlFromAvatar(this.workerName);
		
	}
	public void setWashingHairMesh(){
		SittingAvatar.activateBodyPart("H_");
		// Uses a fixed apparel entry, row 0 index 12, tinted to the customer's current hair colour
		// and placed on the sitting avatar only.
		ApparelItem item = Facades<ApparelFacade>.Instance.apparelItems[0][12].getCopy();
		 item.setClothingColor(this.CustomerAvatar.avatar.Hair.Color);
		SittingAvatar.updatePart(item,0);
		
	}
	
	public void setHairStyle(string mode){
		SittingAvatar.activateBodyPart("H_");
		// An empty mode restores the default hair on both avatars; any other value is looked up in
		// gameHairItems.
		if(mode.Length == 0){
			CustomerAvatar.updatePart(gameControllerFacade.defaultHair,0);
			SittingAvatar.updatePart(gameControllerFacade.defaultHair,0);
		}else{
			CustomerAvatar.updatePart(gameControllerFacade.gameHairItems[mode],0);
			SittingAvatar.updatePart(gameControllerFacade.gameHairItems[mode],0);
		}
	}
	
	
	#endregion overrides
	
	
	#region getters and setters
	
	public string FriendName{
		// Looked up again on every read; nothing is cached.
		get{return Facades<AvatarFacade>.Instance.getFriendAvatar().avatarName;}
	}
	
	public GameItem_Avatar WorkerAvatar{
		get{
			if(this.workerAvatar == null){
				// Cached after the first lookup. The cast throws if the reference holds a
				// different item type.
				this.workerAvatar = (GameItem_Avatar)gameSceneFacade.getGameItemReference("Avatar_Worker").Value.GameItem;
			}
			return this.workerAvatar;
		}
	}
	public GameItem_Avatar SittingAvatar{
		get{
			if(this.sittingAvatar == null){
				this.sittingAvatar = (GameItem_Avatar)gameSceneFacade.getGameItemReference("Avatar_Sitting").Value.GameItem;
			}
			return this.sittingAvatar;
		}
	}
	public GameItem_Avatar CustomerAvatar{
		get{
			if(this.customerAvatar == null){
				this.customerAvatar= (GameItem_Avatar)gameSceneFacade.getGameItemReference("Avatar_Customer").Value.GameItem;
			}
			return this.customerAvatar;
		}
	}
	
	#endregion getters and setters
	
}
