/// <summary>
/// Number conversions for the HUD and the payout.
/// </summary>
public static class Number
{
    /// <summary>The whole part: 45.9 gives 45, -1.5 gives -1.</summary>
    public static int ToInt(float value)
    {
        return (int)value;
    }
}
