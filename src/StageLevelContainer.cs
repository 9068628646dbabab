/*
 * Serializable holder for one GameObject reference, set through the constructor.
 */
using UnityEngine;

[System.Serializable]
public class StageLevelContainer {
    
    public GameObject level;
    public StageLevelContainer(GameObject level) 
    {
        this.level= level;
    }
}
