using System;

using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// A store product. state is -1 while a purchase waits to be received (BillingManager).
/// </summary>
[Serializable]
public class GoldItemData
{
    public string GPItemID;
    public string IOSItemID;
    public ObscuredInt state;
}
