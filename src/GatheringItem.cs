/*
 * Makes a networked resource node that gives weighted-random items when hit with an accepted melee
 * weapon, and is removed for all clients after a set number of gathers. Start sums the item
 * weights once and caches the HUD. Gather checks the weapon and free inventory space, picks an
 * item, scales its stack by the weapon multiplier, shows the notification, adds the item and
 * counts down gatheringTimes.
 */
using UnityEngine;
using UnityEngine.UI;

public class GatheringItem : Photon.MonoBehaviour
{
    public GameObject particleEffect;
    public string meleeWeaponName;
    public GatheringItemOption[] items;
    public GatheringWeapon[] weapons;

    public int gatheringTimes = 10;

    private GUIMaster guiMaster;
    private int totalWeights = 0;

    void Start()
    {
        guiMaster = GameObject.Find("GUIMaster").GetComponent<GUIMaster>();

        for (int i = 0; i < items.Length; i++)
            totalWeights += items[i].itemWeight;
    }

    public void Gather(string meleeWeaponName)
    {
        GatheringWeapon gatheringWeapon = null;

        if (!CanGatherWith(meleeWeaponName, out gatheringWeapon))
            return;

        if (Inventory.Instance.IsFull())
        {
            print("Inventory is full");
            return;
        }

        GatheringItemOption gatheringItem = GetRandomGatheringItem();
       
        Item itemToAdd = ItemDatabase.Instance.GetItemByID(gatheringItem.itemID);

        print("Gathering " + itemToAdd.name + " with item id : " + gatheringItem.itemID);
        
        // Example: an itemAmount of 2 with a weaponMultiplyer of 3 gives a stack of 6, shown for 3
        // seconds.
        itemToAdd.stack = gatheringItem.itemAmount * gatheringWeapon.weaponMultiplyer;

        guiMaster.ShowGatherUI(itemToAdd.name, itemToAdd.stack, 3f);
        Inventory.Instance.AddItem(itemToAdd);

        gatheringTimes--;

        if (gatheringTimes <= 0)
        {
            PhotonNetwork.Instantiate(particleEffect.name, transform.position, Quaternion.identity, 0);

            // Nodes under a parent named Gathering are destroyed by sibling index and others by
            // view ID. The call is buffered via the server, so late joiners also remove the node.
            if (transform.parent != null && transform.parent.name == "Gathering")
                NetworkMaster.Instance.photonView.RPC("DestroyGathering", PhotonTargets.AllBufferedViaServer, transform.GetSiblingIndex());
            else
                NetworkMaster.Instance.photonView.RPC("DestroyObject", PhotonTargets.AllBufferedViaServer, photonView.viewID);
        }
    }

    /// <summary>
    /// Draws a number in [0, totalWeights) and returns the first item whose running weight total
    /// exceeds it. Example: weights 5, 3 and 2 give a total of 10; a draw of 6 passes 5 and stops
    /// at 8, so the second item is picked.
    /// </summary>
    private GatheringItemOption GetRandomGatheringItem()
    {
        GatheringItemOption gatheringItem = null;

        int accumulatedWeight = 0;
        int rndWeight = Random.Range(0, totalWeights);

        for (int i = 0; i < items.Length; i++)
        {
            GatheringItemOption item = items[i];
            accumulatedWeight += item.itemWeight;

            if (accumulatedWeight > rndWeight)
            {
                gatheringItem = item;
                break;
            }
        }

        return gatheringItem;
    }

    /// <summary>
    /// The first weapon whose name matches wins; with no match, the out value stays null.
    /// </summary>
    public bool CanGatherWith(string weaponName, out GatheringWeapon gatheringWeapon)
    {
        gatheringWeapon = null;
        foreach (GatheringWeapon weapon in weapons)
        {
            if (weapon.weaponName == weaponName)
            {
                gatheringWeapon = weapon;
                return true;
            }
        }

        return false;
    }

}
