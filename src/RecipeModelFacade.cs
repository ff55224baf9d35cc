/*
 * Builds a cafe item (cake, ice cream or smoothie) by cloning a prefab and switching on only the
 * chosen container, filling and topping children. init must run first to fetch the three prefabs
 * from the FacadeManager tree. Each part is chosen by the last character of its string alone.
 */
using UnityEngine;

public class RecipeModelFacade : DeepThought.TreeItem {
	private DeepThought.TreeItem cakeItem;
	private DeepThought.TreeItem iceCreamItem;
	private DeepThought.TreeItem smoothieItem;
	
	private GameObject cake;
	private GameObject iceCream;
	private GameObject smoothie;
	
	
	public override void init(){
		this.iceCreamItem = ((DeepThought.TreeItem)DeepThought.FacadeManager.Instance).getItem("prototypes.MixAndMatchPrefabs.iceCream");
		this.iceCream = this.iceCreamItem.Value.GameObject;
		
		this.cakeItem = ((DeepThought.TreeItem)DeepThought.FacadeManager.Instance).getItem("prototypes.MixAndMatchPrefabs.cakes");
		this.cake = this.cakeItem.Value.GameObject;
		
		this.smoothieItem = ((DeepThought.TreeItem)DeepThought.FacadeManager.Instance).getItem("prototypes.MixAndMatchPrefabs.smoothies");
		this.smoothie = this.smoothieItem.Value.GameObject;
		
	}
	/// <summary>
	/// typeIdx 0 gives a cake and 1 gives ice cream; any other value, negatives included, gives a
	/// smoothie.
	/// </summary>
	public GameObject getCafeItem(int typeIdx, string container, string filling, string topping){
		if(typeIdx == 0){
			return this.getCake(container,filling,topping);
		}else if( typeIdx == 1){
			return this.getIceCream(container,filling,topping);
		}else{
			return this.getSmoothie(container,filling,topping);
		}
	}
	public GameObject getCake(string container, string filling, string topping){
		// The whole clone is deactivated first, then only the root and the three named parts are
		// switched back on.
		GameObject go = (GameObject)Object.Instantiate(this.cake);
		go.SetActiveRecursively(false);
		go.active = true;
		// Only the final character is used: container "c3" activates child "container3", and "c12"
		// activates "container2". An empty string throws IndexOutOfRangeException.
		this.setChildActive(go.transform, "container"+container[container.Length-1]);
		this.setChildActive(go.transform, "filling"+filling[filling.Length-1]);
		this.setChildActive(go.transform, "topping"+topping[topping.Length-1]);
		
		return go;
	}
	
	public GameObject getIceCream(string container, string filling, string topping){
		GameObject go = (GameObject)Object.Instantiate(this.iceCream);
		go.SetActiveRecursively(false);
		go.active = true;
		this.setChildActive(go.transform, "container"+container[container.Length-1]);
		this.setChildActive(go.transform, "filling"+filling[filling.Length-1]);
		this.setChildActive(go.transform, "topping"+topping[topping.Length-1]);
		
		return go;
	}
	
	public GameObject getSmoothie(string container, string filling, string topping){
		GameObject go = (GameObject)Object.Instantiate(this.smoothie);
		go.SetActiveRecursively(false);
		go.active = true;
		this.setChildActive(go.transform, "container"+container[container.Length-1]);
		this.setChildActive(go.transform, "filling"+filling[filling.Length-1]);
		this.setChildActive(go.transform, "topping"+topping[topping.Length-1]);
		
		return go;
	}
	
	
	
	/// <summary>
	/// Checks direct children only and activates every child whose name matches. If nothing
	/// matches, that part stays hidden and no error is raised.
	/// </summary>
	private void setChildActive(Transform parent, string childName){
		for(int i = 0; i < parent.childCount; i++){
			if(parent.GetChild(i).gameObject.name == childName){
				parent.GetChild(i).gameObject.active = true;
			}
		}
	}
}
