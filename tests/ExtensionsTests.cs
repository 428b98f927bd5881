/*
 * Tests ToRegionCodeISO3, mapping a SystemLanguage to a three-letter country code, and
 * Transform.Reset, which zeroes local position and rotation and sets scale to one unless passed
 * false.
 */
using UnityEngine;
using Xunit;

public class ExtensionsTests : SceneTest
{
    [Fact]
    public void LanguagesMapToOneCountryAndUnlistedOnesToUnknown()
    {
        Assert.Equal("CHN", SystemLanguage.ChineseTraditional.ToRegionCodeISO3());
        // A value outside the enum falls back to "000".
        Assert.Equal("000", ((SystemLanguage)999).ToRegionCodeISO3());
    }

    [Fact]
    public void ResetZeroesThePoseAndKeepsScaleOnlyWhenAsked()
    {
        Transform child = new GameObject("child").transform;
        child.localPosition = new Vector3(1, 2, 3);
        child.localEulerAngles = new Vector3(0, 90, 0);
        child.localScale = new Vector3(2, 2, 2);
        child.Reset(false);
        Assert.True(child.localPosition == Vector3.zero && child.localEulerAngles == Vector3.zero);
        Assert.True(child.localScale == new Vector3(2, 2, 2));
        child.Reset();
        Assert.True(child.localScale == Vector3.one);
    }
}
