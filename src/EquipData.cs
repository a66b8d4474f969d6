/*
 * Holds the ids of the equipped items. The private fields are what Unity and Json.NET save, and
 * the public properties are skipped by both. The paddle and puck setters store the new value and
 * then fire OnEquipChange. The field ids can only be read here.
 */
using System;

using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Ids of the equipped items. Setting an id fires OnEquipChange. The defaults name existing
/// items, since the puck and field showcases have no fallback.
/// </summary>
[Serializable]
public class EquipData
{
    /// <summary>
    /// Being JsonIgnore, no handlers are saved, and a freshly loaded EquipData starts with none; as
    /// a struct, DCAction keeps its handlers inside this field.
    /// </summary>
    [JsonIgnore]
    public DCAction OnEquipChange;

    /// <summary>
    /// DCFileManager loads with Replace, so saved ids override these defaults.
    /// </summary>
    [SerializeField, JsonProperty]
    private string p1PaddleID = "pd01";
    [SerializeField, JsonProperty]
    private string p2PaddleID = "pd01";
    [SerializeField, JsonProperty]
    private string puckID = "pk01";
    [SerializeField, JsonProperty]
    private string fieldSingleID = "fd01";
    [SerializeField, JsonProperty]
    private string fieldVsID = "fd01";

    [JsonIgnore]
    public string P1PaddleID
    {
        get { return p1PaddleID; }
        set
        {
            p1PaddleID = value;
            // Fires even when the id set is the same as before.
            OnEquipChange.doAction();
        }
    }

    [JsonIgnore]
    public string P2PaddleID
    {
        get { return p2PaddleID; }
        set
        {
            p2PaddleID = value;
            OnEquipChange.doAction();
        }
    }

    [JsonIgnore]
    public string PuckID
    {
        get { return puckID; }
        set
        {
            puckID = value;
            OnEquipChange.doAction();
        }
    }

    [JsonIgnore]
    public string FieldSingleID
    {
        get { return fieldSingleID; }
    }

    [JsonIgnore]
    public string FieldVsID
    {
        get { return fieldVsID; }
    }
}
