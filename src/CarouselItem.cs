/*
 * Wraps one carousel recipe node from the tree, exposing its lock flag and money as live
 * read/write properties and loading its prefab on demand.
 */
using UnityEngine;
using DeepThought;

public class CarouselItem {
	public string name = string.Empty;
	public GameObject gameObject;
	public string assetName = string.Empty;
	
	private TreeItem _recipeItem;
	private TreeItem _isLockedItem;
	private TreeItem _moneyItem;
	
	/// <summary>
	/// Needs isLocked and money children; assetName is optional and stays empty when absent.
	/// </summary>
	public CarouselItem(TreeItem treeItem) {
		_recipeItem = treeItem;		
		name = _recipeItem.Value.String;		
		_isLockedItem = treeItem.getItem("isLocked");
        _moneyItem = treeItem.getItem("money");
        if (treeItem.getItem("assetName") != null) {
            assetName = treeItem.getItem("assetName").Value.String;
        }
	}
	
	public GameObject createGameObject() {
		// The node's value doubles as the Resources path of the prefab.
		GameObject prefabGameObject = (GameObject)Resources.Load(name);			
	    gameObject = (GameObject)GameObject.Instantiate(prefabGameObject);
		return gameObject;
	}
	
	public bool isLocked {
		get { return _isLockedItem.Value.Bool; }
		set { _isLockedItem.Value.Bool = value; }
	}
    public int money {
        get { return _moneyItem.Value.Int; }
        set { _moneyItem.Value.Int = value; }
    }
}
