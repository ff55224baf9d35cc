/*
 * Runs the scene's sign-in and remote data chain, and writes the stable save. A successful sign-in
 * calls loadGame, and each API callback starts the next request: common save data (the player's
 * avatar), then stable game data, then the coin balance, then the friends list, whose entries
 * become avatars. isLoadFinished is cleared when loading starts and set only when the balance
 * request returns, or at init in standalone mode, where no remote load is awaited. Scene events go
 * to the base class before this class handles its own.
 */
using UnityEngine;
using DeepThought;
using LUFAPI;
using System.Xml;



public class FriendsGameSceneFacade:GameSceneFacade {
	
	/// <summary>
	/// Static, so every instance shares it. init overwrites it, and onLoadSuccess reads it to
	/// decide whether the loaded avatar becomes the player's.
	/// </summary>
	public static bool IS_STANDALONE = true;
	public bool isFirstLoad = true;
	
	public bool isLoadFinished;//Indicates the game has finish trying to download save data from the API
	public bool hasHintBeenUsed;	//Indicates whether or not the HINT button has been used yet
	public bool isCutSceneMode;	//Indicates the game is playing an intro movie, so skip intro
	public bool hasAskedToSignIn;	//Indicates that the game has already tried to login, so don't ask the user again
	public bool isItemInRay;
	public bool isOverAnItem;
	public bool isOverHUD;
	
	private GameItem_CameraManager cameraManager;
	private int commonFriendID;
	
	//--------------------------------
	// Overrides
	//--------------------------------
	
	public override void init() {
		base.init();
		this.isFirstLoad = true;
		isLoadFinished = false;
		// Standalone is true on iOS or Android whatever the config says; on other platforms the
		// internalConfig.isStandAlone flag decides.
		IS_STANDALONE = Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android || FacadeManager.Instance.getItem("internalConfig.isStandAlone").Value.Bool;
		if(IS_STANDALONE || Application.platform == RuntimePlatform.IPhonePlayer) {
			// There is no remote load to wait for, so loading counts as finished at once.
			isLoadFinished = true;
		}
	}
	
	public override void sceneLoaded(){
		
		base.sceneLoaded();
	
	}
	
	
	//	Receives Factory events from Sequene Actions.	
	public override void receiveEvent(TreeItem eventTreeItem) {
		string eventStr = eventTreeItem.getItem("event").Value.String;
		
		base.receiveEvent(eventTreeItem);
		switch(eventStr) {
		case "startRaceScene" :
			
			// Turns the sequence event "startRaceScene" into a "RaceTrack.sceneStart" dispatch;
			// any other event name is handled only by the base class.
			dispatchEvent("RaceTrack.sceneStart");
			break;
		
		default :
			break;
		}
	}
	
	//--------------------------------
	// API Callbacks
	//--------------------------------
	
	public void signedInSuccess(){
		dispatchEvent("LoginConfirmScreen.signInSuccess");
		loadGame();
	}
	
	public void signedInFail(){
		Debug.LogError("SIGN IN FAILED -+");
		dispatchEvent("LoginConfirmScreen.signInFail");
	}
	
	public void saveStableGame(){
		
		// Three XML fragments are joined inside one <save> root. LoadXml throws if the combined
		// text is not well-formed XML, and in that case nothing is sent.
		string saveString = "<save>";
		saveString += Facades<GameControllerFacade>.Instance.saveXmlStringForStable();
		saveString += Facades<GameControllerFacade>.Instance.HorseData.saveXmlString();
		saveString += Facades<HelpFacade>.Instance.xmlSaveString();
		saveString += "</save>";

		XmlDocument docToSave= new XmlDocument();
		docToSave.LoadXml(saveString);
		
		LegoAPI.Instance.SaveStableGame(docToSave,new LegoAPI.ReturnFunction(this.onSuccessfulGameSave),new LegoAPI.ReturnFunction(this.onFailedSave));
	}
	private void onSuccessfulGameSave(){
		
		Debug.Log("++  SUCCESS SAVE");
		
	}
	private void onFailedSave(){
		Debug.LogWarning("++  FAILED SALON SAVE");
		
	}
	// Load Data from the Database.
	public void loadGame(){
		// Cleared here and set again only in onBalanceSuccess or onBalanceFail, so it stays false
		// through the whole chain.
		isLoadFinished = false;
		LegoAPI.Instance.LoadCommonGame(new LegoAPI.ReturnFunction(this.onLoadSuccess), new LegoAPI.ReturnFunction(this.onLoadFail));
	}	
	
	private void onLoadSuccess(){
		if(FriendsKickstart.DO_DEBUG)	Debug.Log("++  SUCCESS LOAD");
		//Check to see if Avatar Data Exists
		if (LegoAPI.Instance.xmlStringLoaded.Length > 0){

			XmlDocument data = new XmlDocument();
			// A null resolver stops the document from fetching external DTDs or entities.
			data.XmlResolver = null;
			data.LoadXml(LegoAPI.Instance.xmlStringLoaded);
			XmlNode saveNode = data.FirstChild;
			if(saveNode !=null && saveNode["avatar"] != null){
				string saveData = saveNode["avatar"].OuterXml;
				if(FriendsKickstart.DO_DEBUG)	Debug.Log(saveData);
				
				// The saved avatar data is loaded into a copy obtained from the template avatar,
				// and that copy is registered with the AvatarFacade.
				AvatarItem avatar = (Facades<AvatarFacade>.Instance["Nina"]).getCopy();
				avatar.load(saveData);
				Facades<AvatarFacade>.Instance.addAvatar(avatar);
				// Outside standalone mode, the loaded avatar also becomes the player's avatar.
				if(!IS_STANDALONE){
					Facades<GameControllerFacade>.Instance.setPlayerAvatar(avatar.avatarName);
				}
			}
		}
		//load the actual game data
		LegoAPI.Instance.LoadStableGame(new LegoAPI.ReturnFunction(this.onLoadGameSuccess), new LegoAPI.ReturnFunction(this.onLoadFail));
	}
	
	private void onLoadFail(){
		if(FriendsKickstart.DO_DEBUG){
			Debug.Log("++  FAILED LOAD");
			Debug.Log("++++++ Trying to LOAD Game Data...");
		}
		// A common-data failure does not stop the chain; stable data is still requested.
		Debug.Log("COMMON LOADFAIL - NOW LOADING STABLE DATA...");
		//load the actual game data
		LegoAPI.Instance.LoadStableGame(new LegoAPI.ReturnFunction(this.onLoadGameSuccess), new LegoAPI.ReturnFunction(this.onLoadGameFail));
	}
	
	
	private void onLoadGameSuccess(){
		if(FriendsKickstart.DO_DEBUG)	Debug.Log("++  SUCCESS GAME LOAD");
			
		if (LegoAPI.Instance.xmlStringGameLoaded.Length > 0){
					
			XmlDocument data= new XmlDocument();
			data.XmlResolver = null;
			data.LoadXml(LegoAPI.Instance.xmlStringGameLoaded);
			XmlNode saveNode = data.FirstChild;
			Debug.Log(" / / / / / / / / / / / LOAD GAME SUCCESS");
			Debug.Log(LegoAPI.Instance.xmlStringGameLoaded);
			
			GameControllerFacade gcFacade = Facades<GameControllerFacade>.Instance;
			
			// Each section is optional. Horse data sets hasUserSelectedHorse and help data sets
			// hasPlayedGame, so a save with only a stable section leaves both flags unchanged. The
			// stable loader gets OuterXml, but horse and help get InnerXml, so only the stable
			// loader receives its own wrapping element.
			if(saveNode["stable"] != null){
				gcFacade.loadXmlStringForStable(saveNode["stable"].OuterXml);
				
			}
			if(saveNode["horse"] != null){
				gcFacade.HorseData.loadXmlString(saveNode["horse"].InnerXml);
				gcFacade.hasUserSelectedHorse = true;
			}
			if(saveNode["helpFacade"] != null){
				Facades<HelpFacade>.Instance.loadString(saveNode["helpFacade"].InnerXml);
				gcFacade.hasPlayedGame = true;
			}
			// Dispatched only when a non-empty save arrived; the balance request runs either way.
			dispatchEvent("Stable.gameLoaded");
		}
		
		
		getBalance();

	}
	
	private void onLoadGameFail(){
		if(FriendsKickstart.DO_DEBUG){
			Debug.Log("++  FAILED GAME LOAD");
			Debug.Log("++++++ Trying to LOAD Balance...");
		}
		getBalance();
	}
	
	public void getBalance(){
		if(FriendsKickstart.DO_DEBUG)	Debug.Log("++  getBalance");
		LegoAPI.Instance.GetBalance(new LegoAPI.ReturnFunction(this.onBalanceSuccess), new LegoAPI.ReturnFunction(this.onBalanceFail));
	}	

	private void onBalanceSuccess(){
		if(FriendsKickstart.DO_DEBUG)	Debug.Log("++  getBalance - SUCCESS");
		// Copies the API's currentBalance into the player's score, marks loading finished, then
		// starts the friends list load.
		Facades<PlayerDataFacade>.Instance.Score = LegoAPI.Instance.currentBalance;
		if(FriendsKickstart.DO_DEBUG)	Debug.Log("GOT BALANCE!! - " + Facades<PlayerDataFacade>.Instance.Score);
		isLoadFinished = true;
		loadFriendshipList();
	}
	private void onBalanceFail(){
		if(FriendsKickstart.DO_DEBUG)	Debug.Log("++  getBalance - FAIL");
		// Loading is marked finished, but the friends list is never requested on this path.
		isLoadFinished = true;
	}
	
	//--------------------------------
	// Balance w / common
	//--------------------------------
	
	private void onDepositSuccess(){//called when Deposit succeeded
		
	}
	private void onDepositFail(){ //called when deposit fails
		
	}
	private void onWithdrawSuccess(){  //called when withdraw succeeded
		
	}
	private void onWithdrawFail(){ //called when withdraw failed
		
	}
	
	
	//--------------------------------
	// Load Avatars of friends playing
	//--------------------------------
	
	public void loadFriendshipList(){
		LegoAPI.Instance.GetFriendshipList(new LegoAPI.ReturnFunction(this.onGetFriendshipListSuccess), new LegoAPI.ReturnFunction(this.onGetFriendshipListFail));
	}
	
	private void onGetFriendshipListSuccess(){
		// A null or empty list adds no avatars.
		if(LegoAPI.Instance.friendsList == null || LegoAPI.Instance.friendsList.Length == 0){
			Debug.LogWarning("No Friend Avatar data");
			return;
		}

		AvatarFacade aFacade = Facades<AvatarFacade>.Instance;
		foreach(string str in LegoAPI.Instance.friendsList){
			//Parse the data
			XmlDocument data= new XmlDocument();
			data.XmlResolver = null;
			// Entities are unescaped with &amp; last, so double-escaped text is undone by only one
			// level: "&amp;lt;" becomes "&lt;", not "<".
			string checkedStr = str.Replace("&lt;", "<").Replace("&gt;", ">").Replace("&quot;", "\"").Replace("&amp;", "&");
			string currentName = "no name";
			AvatarItem avatar = (Facades<AvatarFacade>.Instance["Nina"]).getCopy();
			bool loadSuccess = true;
			try{
				data.LoadXml(checkedStr);
				XmlNode saveNode = data.FirstChild;
				// A missing id attribute throws here and is caught below, which leaves the name as
				// "no name".
				currentName = saveNode.Attributes["id"].Value;
				string saveData = string.Empty;
				//Check to see if Avatar Data Exists
				if (saveNode.HasChildNodes){
					saveData = saveNode.FirstChild.OuterXml;
					// Only a first child named "save" that holds an <avatar> element is loaded.
					// Any other first child leaves the template copy untouched.
					if(saveNode.FirstChild.Name =="save"){
						//<save><avatar>...</avatar></save>
						//there is a saved avatar
						saveData = saveNode.FirstChild["avatar"].OuterXml;
						avatar.load(saveData);
					}
				}
			}catch(System.Exception e){
				loadSuccess = false;
				Debug.LogError(e.Message);
				Debug.LogError("Prob NAME: " + currentName);
			}
			if(!loadSuccess){
				// A fresh template copy replaces the one that may have been partly loaded before
				// the exception.
				avatar = (Facades<AvatarFacade>.Instance["Nina"]).getCopy();
			}
			// Every entry, parsed or not, is added under its id (or "no name"), so each friend in
			// the list gets an avatar.
			avatar.avatarName = currentName;
			aFacade.addAvatar(avatar);
			Debug.LogWarning("Friend Avatar added - " + currentName + " - " + loadSuccess);
		};
	}
	
	private void onGetFriendshipListFail(){
		if(FriendsKickstart.DO_DEBUG){
			Debug.LogError("Friend Avatar data failed");
		}
		
	}
	
	//--------------------------------
	// Setter / Getter Methods
	//--------------------------------

	public GameItem_CameraManager CameraManager{
		get {
			// Resolved once from the scene's "CameraManager" reference and then cached. The result
			// is null if the referenced item is not a GameItem_CameraManager.
			if(cameraManager == null)	cameraManager = ((DeepThought.TreeItem)getGameItemReference("CameraManager")).Value.GameItem as GameItem_CameraManager;
			return cameraManager;
		}
		// The setter ignores its value and only clears the cache, so the next get looks the
		// manager up again.
		set { cameraManager = null;}
	}
	

}
