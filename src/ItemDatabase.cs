using UnityEngine;
using System.Collections.Generic;
using System.Linq;

//this manages the database containing all the various items that are possible to use

public class ItemDatabase : MonoBehaviour {

    public List<Item> items = new List<Item>();
    List<Item> sorted = new List<Item>();
    public bool showEditingTools;
    
    void Start () {
        // Kept alive across scene loads so every screen indexes the same item list.
        DontDestroyOnLoad(this);
    }

    void OnGUI () {
        if (showEditingTools) {
            if (GUI.Button(new Rect(130, 10, 200, 30), "Sort List")){
                // OrderBy is stable, so items of the same type keep their order, but sorting moves
                // items to new indexes and changes which item any stored index refers to.
                List<Item> sortedList = items.OrderBy(go => go.itemType).ToList();
                items.Clear();
                items = sortedList;
            }    
        }
    }
}
