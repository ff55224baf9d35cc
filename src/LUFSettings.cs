/*
 * Copies optional state-service and SOAP settings from a config tree into the LUFAPI
 * ApplicationSettings singleton and sets the state-service key. Each setting keeps its current
 * value when the tree lacks the matching attribute. Nothing is applied until apply() is called
 * after construction.
 */
using System;
using DeepThought;

public class LUFSettings
{
	public string key = string.Empty;
	
	private TreeItem configParams;
	
	public LUFSettings(TreeItem _configParams, string _key)
	{
		configParams = _configParams;		
		key = _key;
	}
	
	public void apply()
	{
		// With no config tree, apply changes nothing, and that includes the key.
		if(configParams == null) 
		{
			UnityEngine.Debug.Log(" LUF SETTINGS - configParams == null");
			return;
		}
		UnityEngine.Debug.Log("LUF APPLY");

		// Each line passes the current value as the fallback. For example, when "soapHost" is
		// absent, soapHost is written back unchanged.
		LUFAPI.application.ApplicationSettings.Instance.gameId = setValueIfAttributeExists(configParams, LUFAPI.application.ApplicationSettings.Instance.gameId, "gameId");	
		LUFAPI.application.ApplicationSettings.Instance.ssURL = setValueIfAttributeExists(configParams, LUFAPI.application.ApplicationSettings.Instance.ssURL, "stateServicesURL");
		LUFAPI.application.ApplicationSettings.Instance.codeValidationURL = setValueIfAttributeExists(configParams, LUFAPI.application.ApplicationSettings.Instance.codeValidationURL, "codeValidationURL");
		LUFAPI.application.ApplicationSettings.Instance.soapHost = setValueIfAttributeExists(configParams, LUFAPI.application.ApplicationSettings.Instance.soapHost, "soapHost");
		LUFAPI.application.ApplicationSettings.Instance.soapMethod = setValueIfAttributeExists(configParams, LUFAPI.application.ApplicationSettings.Instance.soapMethod, "soapMethod");
		LUFAPI.application.ApplicationSettings.Instance.soapMethodXMLns = setValueIfAttributeExists(configParams, LUFAPI.application.ApplicationSettings.Instance.soapMethodXMLns, "soapMethodXMLNS");
		LUFAPI.application.ApplicationSettings.Instance.soapAction = setValueIfAttributeExists(configParams, LUFAPI.application.ApplicationSettings.Instance.soapAction, "soapAction");	
		// The key is set on every successful apply, whatever the tree contains.
		LUFAPI.application.ApplicationSettings.STATESERVICE_XOR_KEY = key;

		UnityEngine.Debug.Log("LUF gameId [" + LUFAPI.application.ApplicationSettings.STATESERVICE_GAME_ID + "]");
		UnityEngine.Debug.Log("LUF ssURL [" + LUFAPI.application.ApplicationSettings.STATESERVICE_URL + "]");
	}
	
	/// <summary>
	/// Returns the attribute's string when the item exists, even if that string is empty, and
	/// otherwise returns returnString untouched.
	/// </summary>
	private string setValueIfAttributeExists(TreeItem parent, string returnString, string attributeName)
	{
		TreeItem attribItem = parent.getItem(attributeName);
		
		if(attribItem != null)
		{
			returnString = attribItem.Value.String;
		}
		return returnString;
	}
	
}
