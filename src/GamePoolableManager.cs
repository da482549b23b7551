/*
 * Pools scene objects by GamePoolableObjects value and keeps one manager alive across scene loads.
 * The first manager's Start builds the static pool from CreatePrefabInst and the list of enum
 * values; any later manager removes itself. On first use, a prefab is loaded from Resources under
 * Prefabs/ plus the enum name and kept as an inactive template, and pool clones are made from that
 * template, inactive and away from the origin. Recycling works from the object's tag, so each
 * pooled object must be tagged with its enum name. Spawn, GetPrefabInst and Recycle rely on that
 * Start having run.
 */
using System.Collections.Generic;
using UnityEngine;

#pragma warning disable 0168
#pragma warning disable 0219

public class GamePoolableManager : MonoBehaviour
{
    public static GamePoolableManager _inst;

    static PoolableObject<GameObject> poolGameObjects;
    static System.Array _arrGamePoolableObjects;
    static Dictionary<string, int> _dicArrGamePoolableObjectsIDs;

    [HideInInspector]
    public bool isSet = false;

    private void Start()
    {
        // Only the first manager sets _inst and isSet; any other keeps isSet false and is
        // destroyed just below.
        if (_inst == null)
        {
            _inst = this;
            isSet = true;
            System.Array arrGamePoolableObjects = System.Enum.GetValues(typeof(GamePoolableObjects));
            listPoolableInts.Clear();
            foreach (var poolableType in arrGamePoolableObjects)
            {
                listPoolableInts.Add((int)poolableType);
            }
            poolGameObjects = new PoolableObject<GameObject>(CreatePrefabInst, 20, GetGamePoolableObjectsAsInts());
        }

        if (isSet == false)
        {
            DestroyImmediate(this);
            return;
        }

        DontDestroyOnLoad(this);
    }

    static List<int> listPoolableInts = new List<int>();
    static Dictionary<int, UnityEngine.Object> dicPrefabsToUse = new Dictionary<int, UnityEngine.Object>();

    /// <summary>
    /// New clones start at this far position rather than at the origin.
    /// </summary>
    Vector3 NonUsedSpaceForSpawns = new Vector3(10000, 10000);


    // Update is called once per frame
    void Update()
    {
    }

    private static Dictionary<string, int> dicArrGamePoolableObjectsIDs
    {
        get
        {

            if (_dicArrGamePoolableObjectsIDs == null)
            {
                _dicArrGamePoolableObjectsIDs = new Dictionary<string, int>();
                _arrGamePoolableObjects = System.Enum.GetValues(typeof(GamePoolableObjects));
                var enumerator = _arrGamePoolableObjects.GetEnumerator();
                int i = 0;
                while (enumerator.MoveNext())
                {
                    string key = enumerator.Current.ToString();
                    // Each name maps to its position in Enum.GetValues, which matches the enum
                    // value only when the values run 0, 1, 2 with no gaps.
                    _dicArrGamePoolableObjectsIDs.Add(key, i++);
                }
            }

            return _dicArrGamePoolableObjectsIDs;
        }
    }

    public static void RecycleAll()
    {

        RecycleAllActivePoolableObjects();

        // Besides the pooled objects, this clears turn and tile state held in statics of other
        // classes.
        TurnsManagerScript.ReinstantiateStaticsClearAll();
        TurnsManagerScript.listPlayerPoolTurns.Clear();
        TileManagerScript.ResetAll();
        ScriptDynamicTile.Reset();

    }

    public static void RecycleAllActivePoolableObjects()
    {
        System.Array arrGamePoolableObjects = System.Enum.GetValues(typeof(GamePoolableObjects));

        foreach (var poolableType in arrGamePoolableObjects)
        {
            // FindGameObjectsWithTag needs every enum name to be a defined tag, or Unity throws.
            GameObject[] objs = GameObject.FindGameObjectsWithTag(poolableType.ToString());
            foreach (var obj in objs)
            {
                if (obj.gameObject.activeSelf)
                    Recycle(obj);
            }

        }
    }

    /// <summary>
    /// +++GamePoolableObjects
    /// </summary>
    public static GameObject GetPrefabInst(GamePoolableObjects objID)
    {
        var go = poolGameObjects.GetInst((int)objID);
        go.SetActive(true);
        return go;
    }

    public static T Spawn<T>(GamePoolableObjects type)
    {
        var go = GetPrefabInst(type);
        return go.GetComponent<T>();
    }

    public static GameObject CreatePrefabInst(int objectID)
    {
        return CreatePrefabInst(objectID,null);
    }

    public static GameObject CreatePrefabInst(int objectID, Transform parent)
    {
        
        GamePoolableObjects nameObject = (GamePoolableObjects)objectID;
        if (!dicPrefabsToUse.ContainsKey(objectID))
        {
            // The loaded prefab is cloned once per ID into an inactive template kept across
            // scenes, and every later instance is cloned from that template.
            var template = Instantiate(Resources.Load("Prefabs/" + nameObject.ToString()));
            DontDestroyOnLoad(template);
            ((GameObject)template).SetActive(false);
            dicPrefabsToUse.Add(objectID, template);
        }

        var go = dicPrefabsToUse[objectID];
        if (parent != null)
        {
            var inst = Instantiate(go, _inst != null ? _inst.NonUsedSpaceForSpawns : new Vector3(), Quaternion.identity, parent) as GameObject;
            DontDestroyOnLoad(inst);
            inst.SetActive(false);
            return inst;

        }

        var inst1 = Instantiate(go, _inst != null ? _inst.NonUsedSpaceForSpawns : new Vector3(), Quaternion.identity) as GameObject;
        DontDestroyOnLoad(inst1);
        inst1.SetActive(false);
        return inst1;


    }

    static List<int> GetGamePoolableObjectsAsInts()
    {
        return listPoolableInts;
    }

    /// <summary>
    /// Method is TAG DEPENDENT!
    /// </summary>
    public static void Recycle(GameObject go)
    {
        int poolableObjectID = GetPoolableObjectIDFromGameObjectTag(go);
        go.SetActive(false);
        // Reparenting under the manager's transform requires _inst to be set.
        go.transform.parent = _inst.transform;
        poolGameObjects.Recycle(poolableObjectID, go);
    }

    /// <summary>
    /// Result must match the ID of GamePoolableObjects enum
    /// </summary>
    static int GetPoolableObjectIDFromGameObjectTag(GameObject go)
    {

        // A tag that is not an enum name throws KeyNotFoundException.
        return dicArrGamePoolableObjectsIDs[go.tag];
    }
}
