/*
 * Declares an empty tree-item facade with only a parameterless constructor.
 */
using UnityEngine;
using DeepThought;

public class CafeControllerFacade : TreeItem {    
    // Constructor
    public CafeControllerFacade() {}
}
