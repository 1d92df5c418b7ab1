/*
 * Serializable record of a bone's name and an optional effect object's name, copied at
 * construction.
 */
using UnityEngine;

[System.Serializable]
public class EquipEffect
{
    public string bone;
    public string effect;

    public EquipEffect(GameObject boneObj,GameObject effectObj)
    {
        bone = boneObj.name;
        if(effectObj!=null)
        {
            effect = effectObj.name;
        }
    }

}
