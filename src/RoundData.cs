using System;

using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// A Champion round's stored result: the best score and the best goal margin.
/// </summary>
[Serializable]
public class RoundData
{
    public bool isUnlock;
    public ObscuredInt score;
    public ObscuredInt goalDiff;
}
