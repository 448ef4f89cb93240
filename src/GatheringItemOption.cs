/// <summary>
/// One possible yield of a gathering node: its item id, weight and amount.
/// </summary>
[System.Serializable]
public class GatheringItemOption
{
    public int itemID;
    public int itemWeight;
    public int itemAmount;
}
