// Stand-in for Anti-Cheat Toolkit's ObscuredInt: a plain int here, nothing is hidden in memory.
namespace CodeStage.AntiCheat.ObscuredTypes
{
    [System.Serializable]
    public struct ObscuredInt
    {
        int value;

        public static implicit operator ObscuredInt(int value) { return new ObscuredInt { value = value }; }
        public static implicit operator int(ObscuredInt obscured) { return obscured.value; }
    }
}
