/*
 * Returns a fresh copy of the item with a given id, so stacking it leaves the stored entry alone;
 * an unknown id throws.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemDatabase : MonoBehaviour
{
    public static ItemDatabase Instance;

    public List<Item> items = new List<Item>();

    void Awake()
    {
        Instance = this;
    }

    public Item GetItemByID(int id)
    {
        Item item = items.Find(i => i.id == id);
        return new Item() { id = item.id, name = item.name, stack = item.stack };
    }
}
