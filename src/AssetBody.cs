using xLib.Asset;

/// <summary>
/// A truck's body: the asset of a truck prefab in DBAsset's trucks table.
/// </summary>
public class AssetBody : AssetBaseM
{
    /// <summary>Tank fraction used once per GameManager.fuelDecreaseTime while driving; 0 uses none.</summary>
    public float fuelDecreaseAmount = 0.02f;
    /// <summary>False for a body that is charged instead of fuelled.</summary>
    public bool isFuel = true;
}
