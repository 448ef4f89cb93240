/// <summary>
/// A tool name paired with its gathering multiplier.
/// </summary>
[System.Serializable]
public class GatheringWeapon
{
    public string weaponName;
    public int weaponMultiplyer;
}
