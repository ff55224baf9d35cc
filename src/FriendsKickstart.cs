/*
 * Boots the application: it picks a skin language, starts analytics, registers each facade from
 * the configuration tree with Facades<T>, whose Instance the other classes read, and keeps the
 * main camera across scenes. Afterwards it forwards every frame to GameControllerFacade.update
 * and, on quit, logs a combined save string. It also receives sign-in results and routes them to
 * the game scene facade, clearing the web service's waiting flag on both outcomes.
 */
using UnityEngine;
using DeepThought;
using System;
using System.Runtime.InteropServices;


public class FriendsKickstart : KickStart
{
    public static bool DO_DEBUG = true;
    
    public LegoAPI legoApi;
    public  UnityEngine.WWW xmlwww;

    private FriendsKickstart.XMLReturnFunction onXMLComplete;
    private Coroutine xmlLoader;

    public delegate void XMLReturnFunction(WWW wwwObject);

    public override void applicationInit() {

        Debug.LogWarning("STABLE - Build Version 9");  

        string language = string.Empty;
        // On iPhone the language is fixed to ios; elsewhere it comes from config.lang if present,
        // otherwise it stays empty and the skin path is left alone.
        if (Application.platform == RuntimePlatform.IPhonePlayer) {
            language = "ios";
        } else {
            if (DeepThought.FacadeManager.Instance.getItem("config.lang") != null) {
                language = DeepThought.FacadeManager.Instance.getItem("config.lang").Value.String;
            }
        }
        if (language.Length > 0) {
            // Appends to a static path, so a value of EN adds _en, and each further call adds
            // another suffix.
            FriendsScreen.SKIN_PATH += "_" + language.ToLower();            
        }

		FriendsScreenFacade screenFacade = (FriendsScreenFacade)(object)facadeManager.getItem("facades.screenFacade"); 
        // A missing screen facade is only logged; initialisation carries on and passes null to
        // SetScreenFacade.
        if (screenFacade == null) {
            Debug.LogError("Could not find screen facade");
        }
        
        Debug.Log("Analytics - Initialize");
        // Expects the game id as an int and the guid and API key as strings under
        // config.analytics_salon.
        AnalyticsWrapper.InitializePlaytomic(DeepThought.FacadeManager.Instance.getItem("config.analytics_salon.gameid").Value.Int, 
                                                     DeepThought.FacadeManager.Instance.getItem("config.analytics_salon.guid").Value.String, 
                                                     DeepThought.FacadeManager.Instance.getItem("config.analytics_salon.apikey").Value.String);
        
        Debug.Log("Analytics - View");
        AnalyticsWrapper.View();
        AnalyticsWrapper.ForceSend();

        //Screen Facade
        facadeManager.SetScreenFacade(screenFacade);

        //Audio Facade
        Facades<AudioFacade>.Register((AudioFacade)(object)facadeManager.getItem("facades.audioFacade"));

        //Game Scene Facade
        Facades<FriendsGameSceneFacade>.Register((FriendsGameSceneFacade)(object)facadeManager.getItem("facades.gameSceneFacade"));

        //Game Controller Facade
        Facades<GameControllerFacade>.Register((GameControllerFacade)(object)facadeManager.getItem("facades.gameControllerFacade"));

        //Player Data Facade
        Facades<PlayerDataFacade>.Register((PlayerDataFacade)(object)facadeManager.getItem("facades.gameData.playerDataFacade"));

        //Avatar Data Facade
        Facades<AvatarFacade>.Register((AvatarFacade)(object)facadeManager.getItem("facades.gameData.avatarDataFacade"));

        //Apparel Facade
        Facades<ApparelFacade>.Register((ApparelFacade)(object)facadeManager.getItem("facades.gameData.apparelFacade"));        

        //CutScene Facade
        Facades<CutSceneFacade>.Register((CutSceneFacade)(object)facadeManager.getItem("facades.cutSceneFacade"));

        //Help Facade
		Facades<HelpFacade>.Register((HelpFacade)(object)facadeManager.getItem("facades.helpFacade"));
                
		//Salon Controller Facade
		Facades<SalonControllerFacade>.Register((SalonControllerFacade)(object)facadeManager.getItem("facades.salonControllerFacade"));

		//Web Service Facade
		Facades<FriendsWebServiceFacade>.Register((FriendsWebServiceFacade)(object)facadeManager.getItem("facades.webServiceFacade"));

		//State service settings
		new LUFSettings(facadeManager.getItem("config.LUFSettings"), facadeManager.getItem("config.LUFSettings.key").Value.String).apply();

        //Keep main camera alive
        GameObject go = GameObject.Find("Main Camera");
        UnityEngine.Object.DontDestroyOnLoad(go);

        Debug.Log("Application Initialised");
    }

    /// <summary>
    /// A code of zero is a failure and clears the waiting flag at once; any other code goes to
    /// checkLogIn together with the two handlers below as its success and failure callbacks, and
    /// each of those handlers clears the flag.
    /// </summary>
    public void OnLEGOSignInComplete(int success) {
        if (success == 0) {
            if (UnityEngine.Debug.isDebugBuild) Debug.Log("QALOG:User Sign-in Failure: code " + success);
            Facades<FriendsWebServiceFacade>.Instance.WaitingForCallback = false;
            onLEGOSignInAttemptFail();
        } else {
            if (UnityEngine.Debug.isDebugBuild) Debug.Log("QALOG:User Sign-in Success: code " + success);

            LegoAPI.Instance.checkLogIn(onLEGOSignInAttemptComplete, onLEGOSignInAttemptFail,success);
            
        }
    }

    public void onLEGOSignInAttemptFail()
    {
        Facades<FriendsGameSceneFacade>.Instance.signedInFail();
        Facades<FriendsWebServiceFacade>.Instance.WaitingForCallback = false;
    }

    public void onLEGOSignInAttemptComplete()
    {
        Facades<FriendsGameSceneFacade>.Instance.signedInSuccess();
        Facades<FriendsWebServiceFacade>.Instance.WaitingForCallback = false;
    }
    
    public void onTest(int vvvv) {
        Debug.Log(" +_+_+_+_+_+_+_+_+_+_+_ " + vvvv);
    }

    /// <summary>
    /// Returns the shared LegoAPI.Instance rather than the legoApi field.
    /// </summary>
    public LegoAPI LegoAPI
    {
        get {
            return LegoAPI.Instance;
        }
    }
    

	
    /// <summary>
    /// Drives the game controller's per-frame loop after the base update, so the facades must
    /// already be registered by applicationInit.
    /// </summary>
    public override void Update() {
        base.Update();
        Facades<GameControllerFacade>.Instance.update();
    }

    public override void OnApplicationQuit() {
        base.OnApplicationQuit();
        
        // Wraps the stable and help save fragments in one save element; here the result is only
        // written to the log.
        string stuffToSave = "<save>" + Facades<GameControllerFacade>.Instance.saveXmlStringForStable() + 
                             Facades<HelpFacade>.Instance.xmlSaveString() +
                             "</save>";      
        Debug.Log(stuffToSave);
    }
}
