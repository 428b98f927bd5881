using xLib.Asset;

/// <summary>
/// The scene's holder of the game's asset tables: trucks, trailers (dolys) and jobs.
/// </summary>
public class DBAsset : Singleton<DBAsset>
{
    public DBM0 trucks;
    public DBM0 dolys;
    public DBM0 jobs;

    public DBM0 GetDolys()
    {
        return dolys;
    }

    public DBM0 GetJobs()
    {
        return jobs;
    }
}
