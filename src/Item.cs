/// <summary>
/// An item kind, by id and name, with its stack count.
/// </summary>
[System.Serializable]
public class Item
{
    public int id;
    public string name;
    public int stack;
}
