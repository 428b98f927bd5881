/// <summary>
/// Reaches the game's assets by id.
/// </summary>
public static class RM
{
    /// <summary>The body of the truck prefab with that id, from DBAsset's trucks.</summary>
    public static AssetBody GetCar(int id)
    {
        return (AssetBody)DBAsset.ins.trucks.GetByID(id);
    }
}
