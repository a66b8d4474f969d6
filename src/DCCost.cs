using System;

using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// A price: its kind and, for a paid kind, the amount.
/// </summary>
[Serializable]
public class DCCost
{
    public DCCostType type;
    public ObscuredInt amount;
}
