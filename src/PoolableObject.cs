/*
 * Keeps one stack of reusable T instances per integer object ID and refills an empty stack in
 * batches. GetInst pops from the stack for an ID, first pushing INSTANCES_PER_INCREASE new
 * instances made by new T() or, when one is set, by the DelCustomInstance delegate. Recycle pushes
 * an instance back onto its stack. The overloads without an ID use ID 1 and throw when more than
 * one ID is registered.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PoolableObject<T> where T : new()
{
    private Dictionary<int, Stack<T>> dicStackInstances = new Dictionary<int, Stack<T>>();
    private DelCustomInstance delCustomInstance;
    private int INSTANCES_PER_INCREASE;
    private List<int> listObjectsIDs;

    public PoolableObject(int INSTANCES_PER_INCREASE)
    {
        this.INSTANCES_PER_INCREASE = INSTANCES_PER_INCREASE;
        this.listObjectsIDs = new List<int>() { 1 };
        dicStackInstances.Add(1, new Stack<T>());
    }

    /// <summary>
    /// IDs come only from this list. A duplicate ID makes Add throw ArgumentException, and an ID
    /// not in the list later makes the dictionary lookups throw KeyNotFoundException.
    /// </summary>
    public PoolableObject(DelCustomInstance delCustomInstance, int INSTANCES_PER_INCREASE, List<int> listObjectsIDs)
    {
        dicStackInstances.Clear();
        this.delCustomInstance = delCustomInstance;
        this.INSTANCES_PER_INCREASE = INSTANCES_PER_INCREASE;
        this.listObjectsIDs = listObjectsIDs;
        foreach (int id in listObjectsIDs)
        {
            dicStackInstances.Add(id, new Stack<T>());
        }
    }

    public T GetInst(int objectID)
    {
        Stack<T> stackInst = dicStackInstances[objectID];
        if (stackInst.Count == 0)
        {
            // With INSTANCES_PER_INCREASE at 5, the first call pushes 5 and returns one, and the
            // next four calls pop without creating anything. A value of 0 or less pushes nothing,
            // so Pop throws InvalidOperationException.
            for (int i = 0; i < INSTANCES_PER_INCREASE; i++)
            {
                T inst;
                if (delCustomInstance == null)
                {
                    inst = new T();
                }
                else
                {
                    inst = delCustomInstance(objectID);
                }
                stackInst.Push(inst);
            }
        }

        return stackInst.Pop();
    }

    public T GetInst()
    {
        if (listObjectsIDs.Count > 1)
        {
            throw new Exception("You are not supposed to use this method if there are is more than 1 ID...");
        }
        // With the delegate constructor, this needs the single ID to be 1, because the lookup goes
        // straight to key 1.
        return this.GetInst(1);
    }

    public void Recycle(int objectID, T inst)
    {
        Stack<T> stack = dicStackInstances[objectID];
        stack.Push(inst);
    }

    public void Recycle(T inst)
    {
        if (listObjectsIDs.Count > 1)
        {
            throw new Exception("You are not supposed to use this method if there are is more than 1 ID...");
        }
        this.Recycle(1, inst);
    }

    public delegate T DelCustomInstance(int objectID);

}
