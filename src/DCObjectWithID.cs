/*
 * A DCObject that also carries a public string objectID.
 */
using UnityEngine;
public class DCObjectWithID : DCObject {
  
    public string objectID;
}
