using UnityEngine;
using LUFAPI;
using DeepThought;

public class FriendsWebServiceFacade : WebServiceFacade 
{
    public LegoAPI LegoAPI
    {
        get { return global::LegoAPI.Instance; }
    }

	/// <summary>
	/// Calls the base sign-in first, then keeps the callbacks, because checkLogIn can answer
	/// through signedIn or notSignedIn, which read them.
	/// </summary>
	public override void signIn( WebServiceFacade.ReturnFunction onSignin, WebServiceFacade.ReturnFunction onSignInFail , bool doFakeSucessInEditor )
	{
		base.signIn(onSignin, onSignInFail , doFakeSucessInEditor );

		onSuccessLoad = onSignin;
		onFailLoad = onSignInFail;

        //	On log-in failure - go straight into the game instead of waiting for lack of reply
        LegoAPI.checkLogIn( signedIn, notSignedIn );
	}
	
	public void signedIn()
	{
		Debug.LogWarning(" +++++++ +++++++++ ++++++++++++ +++++++++ +++++++++ - signedIn");
		loadingComplete();
		((FriendsGameSceneFacade)Facades<FriendsGameSceneFacade>.Instance).loadGame();
	}

    public void notSignedIn()
    {
        // Marks the scene load as finished before starting the game, since no saved state will
        // arrive on this path.
        Debug.LogWarning(" +++++++ +++++++++ ++++++++++++ +++++++++ +++++++++ - notSignedIn");
		((FriendsGameSceneFacade)Facades<FriendsGameSceneFacade>.Instance).isLoadFinished = true;
		loadingComplete();
		((FriendsGameSceneFacade)Facades<FriendsGameSceneFacade>.Instance).loadGame();
    }
	
	public void loadingFromLUFComplete()
	{
		parseLoadedState(LegoAPI.xmlStringLoaded, "LUF");
	}
	
	/// <summary>
	/// An empty or null state adds no XML, but loading still completes so the game is never left
	/// waiting.
	/// </summary>
	private void parseLoadedState( string xmlSaveState, string source )
	{
		if(!string.IsNullOrEmpty(xmlSaveState))
		{
			Debug.LogError(xmlSaveState);
			FacadeManager.Instance.XMLData.addXMLFromString(xmlSaveState);
		}
		loadingComplete();
	}

	public void loadingComplete()
	{
		Debug.Log("XML loading complete.");
		// Throws if signIn has not yet assigned onSuccessLoad.
		onSuccessLoad.Invoke();
	}
	
	
	public override void receiveEvent( TreeItem eventTreeItem )
	{
		string eventType = eventTreeItem.getItem( "event" ).Value.String;
		
		switch( eventType )
		{
			// Event types other than "call" are ignored.
			case "call":
				string functionPath = eventTreeItem.getItem( "function" ).Value.String;
				TreeItem waitForCallback = eventTreeItem.getItem( "waitForCallback" );
				// The "waitForCallback" item is optional; when it is missing, the flag is cleared
				// to false.
				WaitingForCallback = ( waitForCallback != null && waitForCallback .Value.Bool );
							
				if( Application.isEditor )
				{
					callDevelopmentFunction( functionPath );
				}
				else
				{
					// Outside the editor, the config value at functionPath holds the script to
					// evaluate, not the path itself.
					string functionName = FacadeManager.Instance.getItem(functionPath).Value.String;
					if( Debug.isDebugBuild )
						Debug.Log( "QALOG:Calling external code: '" + functionName + "'" );
					Application.ExternalEval( functionName );
				}
				break;
		}
	}

	private void callDevelopmentFunction( string functionName )
	{
		switch( functionName )
		{
			// Simulates a completed LEGO sign-in in the editor by calling the kickstart directly.
			case "config.LEGOFunctions.signin":
				FriendsKickstart friendsKickStart = (FriendsKickstart)FacadeManager.kickStart;
				friendsKickStart.OnLEGOSignInComplete( 1 );
				break;
			default:

				if( Debug.isDebugBuild )
					Debug.LogWarning( "Unknown function '" + functionName + "', doing nothing" );
				
				break;
		}
	}


	/// <summary>
	/// Kept in this facade's own tree under "waitingForCallback" rather than in a field, so other
	/// code reading the tree sees it too.
	/// </summary>
	public bool WaitingForCallback
	{
		get { return getItem( "waitingForCallback" ).Value.Bool; }
		set { getItem( "waitingForCallback" ).Value.Bool = value; }
	}

	ReturnFunction onSuccessLoad;
	ReturnFunction onFailLoad;
}
