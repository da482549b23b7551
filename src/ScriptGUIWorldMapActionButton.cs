/*
 * Keeps a static registry of world-map action buttons keyed by their Type. Each button adds itself
 * in Start, Init empties the registry, and DisableAll hides the available marker on every
 * registered button. OnMouseDown ignores clicks while the world map is moving.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ScriptGUIWorldMapActionButton : MonoBehaviour
{
    /// <summary>
    /// Static, so entries outlive scene objects until Init clears them.
    /// </summary>
    static Dictionary<Type, ScriptGUIWorldMapActionButton> dicBtns = new Dictionary<Type, ScriptGUIWorldMapActionButton>();
    public Type type;
    public GameObject goAvailable;

    public bool IsEnabled
    {
        get { return true; }
    }

    void Start()
    {
        // Only the first button of each type is registered, and later duplicates are ignored.
        if (!dicBtns.ContainsKey(this.type))
        {
            dicBtns.Add(this.type, this);
        }
    }

    static public void Init()
    {
        dicBtns.Clear();
    }

    void Update()
    {

    }

    static public void ChangeEnabled(Type type, bool enable)
    {
        if (!dicBtns.ContainsKey(type))
        {
            return;
        }
    }

    public void ChangeEnabled(bool enable)
    {
        // Only toggles the available marker object.
        goAvailable.SetActive(enable);
    }

    private void OnMouseDown()
    {
        if (!this.IsEnabled)
        {
            return;
        }

        // Clicks are ignored while the world map reports that it is moving.
        if (SceneControlWorldMap._inst.isMoving)
        {
            return;
        }

        switch (this.type)
        {
            case Type.Scavenge:
                {

                }
                break;
            case Type.Enter:
                {

                }
                break;
            case Type.Rest:
                {

                }
                break;
        }
    }

    static public void DisableAll()
    {
        foreach (KeyValuePair<Type, ScriptGUIWorldMapActionButton> kvp in dicBtns)
        {
            // Reaches only registered buttons, so a button whose Start has not yet run is not
            // hidden.
            kvp.Value.ChangeEnabled(false);
        }
    }

    public enum Type
    {
        Scavenge,
        Enter,
        Rest
    }
}
