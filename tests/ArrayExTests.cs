/*
 * Checks ArrayEx on AssetBase and int arrays: Get and Set take null arrays and indexes past the
 * end, growing the array by reference and filling null slots with new items unless told not to, a
 * negative index counts back from the end, MergeArray copies into or replaces its target, and
 * FindIndex reports no match as -1.
 */
using xLib.Asset;
using Xunit;

public class ArrayExTests : SceneTest
{
    static readonly AssetBase x = new AssetBase();

    [Fact]
    public void GetNeverThrowsAndGetByRefOverwritesUnlessAskedNot()
    {
        AssetBase[] none = null, items = { x, x };
        Assert.NotNull(none.Get(2));
        Assert.NotSame(x, items.Get(3));
        Assert.Same(x, ArrayEx.Get(ref items, 1, false));
        Assert.NotSame(x, ArrayEx.Get(ref items, 3));
        // The call above grew items to four slots, so -1 reaches slot 3, the item just created
        // there, not x.
        Assert.NotSame(x, ArrayEx.Get(ref items, -1));
        Assert.DoesNotContain(null, items);
    }

    [Fact]
    public void GrowingKeepsEntriesAndInitializesOnlyNullSlots()
    {
        AssetBase[] items = null;
        ArrayEx.Set(ref items, 2, x, false);
        Assert.Equal(new[] { null, null, x }, items);
        // Increasing by one still leaves three slots here; the two null slots are filled with new
        // items.
        ArrayEx.IncreseLenght(ref items, 1);
        Assert.Equal(3, items.Length);
        Assert.DoesNotContain(null, items);
        // A null value is not stored: slot 0 receives a new item instead.
        ArrayEx.Set(ref items, 0, null);
        Assert.NotNull(items[0]);
        ArrayEx.Set(ref items, -1, x);
        Assert.Same(x, items[2]);
    }

    [Fact]
    public void MergeArrayCopiesIntoALongerTargetElseReplacesIt()
    {
        int[] target = { 1, 2, 3 }, source = { 9, 8 }, shorter = { 1 }, none = null;
        ArrayEx.MergeArray(ref target, source);
        ArrayEx.MergeArray(ref shorter, source);
        ArrayEx.MergeArray(ref none, null);
        Assert.Equal(new[] { 9, 8, 3 }, target);
        Assert.Equal(source, shorter);
        Assert.NotSame(source, shorter);
        Assert.Empty(none);
    }

    [Fact]
    public void FindIndexGivesFirstMatchOrMinusOne()
    {
        int[] items = { 5, 7, 7 };
        Assert.Equal(1, items.FindIndex(v => v == 7));
        Assert.Equal(-1, items.FindIndex(v => v == 1));
        Assert.Equal(-1, ((int[])null).FindIndex(v => true));
        Assert.Equal(-1, items.FindIndex(null));
    }
}
