/*
 * Spawns the equipped puck model under prefabAnchor and records its size as the distance from this
 * object to the model's endPointAnchor. While enabled after startup, it rebuilds on each equipment
 * change. scale stays 0 if the puck entry has no prefab.
 */
using UnityEngine;

public class PuckPlayableAlloc : MonoBehaviour {

    public Transform prefabAnchor;
    


    public float scale = 0;

    void OnEnable()
    {
        if (!StartFlag.isStart)
            return;

        DataClass.Instance.userData.equipData.OnEquipChange.OnAction += UpdateEquip;
        UpdateEquip();
    }

    void OnDisable()
    {
        if (!StartFlag.isStart)
            return;

        DataClass.Instance.userData.equipData.OnEquipChange.OnAction -= UpdateEquip;
    }

    void UpdateEquip()
    {
        EquipData equipData = DataClass.Instance.userData.equipData;

        GameObject prefab = ItemOriginalData.dict[equipData.PuckID].playablePrefab;
        scale = 0;
        if (prefab != null)
        {
            Transform tf = prefabAnchor.FillObject(prefab);
            scale = Vector3.Distance(transform.position, tf.Find("endPointAnchor").position);

            
        }
    }

    public float GetScale()
    {
        return scale;
    }
}
