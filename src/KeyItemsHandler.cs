using UnityEngine;

/// <summary>
/// Script which handles the key items collectibles that the player can use to open up certain paths on the game
/// </summary>
public class KeyItemsHandler : MonoBehaviour
{

    /// <summary>
    /// This is where Key Items are stored and in the inventory
    /// </summary> 
    public GameObject[] KeyItems;
    bool SavedObject = false;
    void OnCollisionEnter(Collision Picker)
    {
        if (Picker.gameObject.tag == "Key Item")
        {
            for (int i = 0; i < KeyItems.Length; i++)
            {
                // The item goes into the first empty slot. SavedObject stops it being stored again
                // in later slots.
                if (KeyItems[i] == null && SavedObject == false)
                {
                    KeyItems[i] = Picker.gameObject;
                    SavedObject = true;
                }
            }
            // With no free slot the array grows by one, and the item is saved there.
            if (SavedObject == false)
            {
                System.Array.Resize(ref KeyItems, KeyItems.Length + 1);
                KeyItems[KeyItems.Length - 1] = Picker.gameObject;
                SavedObject = true;
            }
            if (SavedObject == true)
            {
                Picker.gameObject.SetActive(false);
                // The flag is cleared so the next pickup can look for a slot again.
                SavedObject = false;
            }
        }
    }
    // Use this for initialization
    void Start()
    {
        SavedObject = false;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
