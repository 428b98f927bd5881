/*
 * Tests entry lookups in DB0 and DBS0, each built with four entries whose ids run 10, 20, 30, 40
 * and names t0 to t3, and in DB1 and DBS1, which first pick one such table by index or key.
 * Indexes wrap around the table, and entry lookups that match nothing give the last or first entry
 * rather than null.
 */
using System.Linq;
using UnityEngine;
using xLib.Asset;
using Xunit;

public class AssetTableTests : SceneTest
{
    static DB0 Table(string key)
    {
        DB0 db = ScriptableObject.CreateInstance<DB0>();
        db.key = key;
        db.asset = Enumerable.Range(0, 4).Select(i => new AssetBase { id = (byte)(10 * i + 10), assetName = "t" + i }).ToArray();
        return db;
    }

    static DBS0 TableS(string key)
    {
        DBS0 db = ScriptableObject.CreateInstance<DBS0>();
        db.key = key;
        db.asset = Enumerable.Range(0, 4).Select(i => { AssetBaseS a = ScriptableObject.CreateInstance<AssetBaseS>(); a.id = (byte)(10 * i + 10); a.assetName = "t" + i; return a; }).ToArray();
        return db;
    }

    [Fact]
    public void DB0LooksUpByIndexOrderRandomIdAndName()
    {
        DB0 db = Table("trucks");
        // Index 5 wraps to 5 mod 4 = 1, giving t1; id 30 is entry 2, since ids run 10 * i + 10.
        Assert.Equal("t1", db.GetByIndex(5).assetName);
        Assert.Equal("t0", db.GetByOrder(3).assetName);
        Assert.Contains(db.GetRandom(), db.asset);
        Assert.Equal("t2", db.GetByID(30).assetName);
        Assert.Equal("t1", db.GetByName("t1").assetName);
    }

    [Fact]
    public void DB0WrapsOrFallsBackToLastOrFirstEntry()
    {
        DB0 db = Table("trucks");
        Assert.Equal("t3", db.GetByOrder(-1).assetName);
        Assert.Equal("t3", db.GetByID(255).assetName);
        // Id 255 gives the last entry but an unknown id such as 99 gives the first; names match
        // case-sensitively, so "T1" also falls back to the first.
        Assert.Equal("t0", db.GetByID(99).assetName);
        Assert.Equal("t3", db.GetByName("").assetName);
        Assert.Equal("t0", db.GetByName("T1").assetName);
        // With entry 1 nulled, id 30 is expected to give t0 instead of t2.
        db.asset[1] = null;
        Assert.Equal("t0", db.GetByID(30).assetName);
    }

    [Fact]
    public void DBS0WrapsAndFallsBack()
    {
        DBS0 db = TableS("s");
        // -2 wraps to 4 - 2 = 2, giving t2.
        Assert.Equal("t2", db.GetByIndex(-2).assetName);
        Assert.Equal("t3", db.GetByID(255).assetName);
        Assert.Equal("t0", db.GetByName("zz").assetName);
    }

    [Fact]
    public void DB1AndDBS1FindTheirTableByIndexAndKey()
    {
        DB1 db = ScriptableObject.CreateInstance<DB1>();
        db.db = new[] { Table("trucks"), Table("trailers") };
        Assert.Same(db.db[1].asset[2], db.GetByIndex(1, 2));
        Assert.Null(db.GetDB("missing"));
        DBS1 dbs = ScriptableObject.CreateInstance<DBS1>();
        dbs.db = new[] { TableS("a"), TableS("b") };
        Assert.Same(dbs.db[1].asset[3], dbs.GetByName("b", "t3"));
        Assert.Same(dbs.db[0].asset[1], dbs.GetByID(0, 20));
    }
}
