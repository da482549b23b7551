/*
 * Relays a UI click to ScriptWorldMapEncounter to start an encounter.
 */
using UnityEngine;

public class ScriptWorldMapActionButton : MonoBehaviour
{
    void Start()
    {
        
    }
    
    void Update()
    {
        
    }

    public void ClicForEncounter()
    {        
        ScriptWorldMapEncounter.GoIntoCounter();
    }
}
