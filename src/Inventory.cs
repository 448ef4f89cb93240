/*
 * Keeps one entry per item id, adding a repeated id's stack onto it, and saves the entries under
 * one prefs key as id:stack pairs joined by ';', e.g. "1:3;2:2". IsFull counts entries, not
 * stacks, against capacity; Awake publishes the instance.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class Inventory : MonoBehaviour
{
    public static Inventory Instance;

    public GameObject inventoryWindow;
    public List<Item> items = new List<Item>();
    public int capacity = 20;

    public bool IsOpen
    {
        get { return inventoryWindow.activeSelf; }
    }

    void Awake()
    {
        Instance = this;
    }

    public void Hide()
    {
        inventoryWindow.SetActive(false);
    }

    public bool IsFull()
    {
        return items.Count >= capacity;
    }

    public void AddItem(Item item)
    {
        Item sameItem = items.Find(i => i.id == item.id);

        if (sameItem != null)
            sameItem.stack += item.stack;
        else
            items.Add(item);
    }

    public void SaveLocalInventoryItems()
    {
        ObscuredPrefs.SetString("LocalInventoryItems", string.Join(";", items.ConvertAll(i => i.id + ":" + i.stack)));
    }
}
