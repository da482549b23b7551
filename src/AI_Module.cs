/*
 * Interprets a module's node list step by step, keeping module_current_index between Update calls
 * so that waits and unfinished actions resume where they stopped. ACTION nodes go to the
 * behaviour's IAIHolder.UpdateAction. Once an action is reported performed, its returned bool
 * becomes previousNodeResult, which SELOK, SELNOK and SELIF test and SELPROB overwrites. SELWAIT
 * and SELPROB read their number from the node after them and then skip that node. One Update keeps
 * stepping until an action is still running, a wait is pending, a selector stops the module, or
 * the index passes the end.
 */
using System.Collections.Generic;
using UnityEngine;

public class AI_Module
{
    public const bool ENABLE_DEBUG = false;

    string module_name; 
    List<AI_Node> list_nodes;
    int module_current_index;
    /// <summary>
    /// Init does not reset this, so a restarted module still sees the last result from its previous
    /// run.
    /// </summary>
    bool previousNodeResult;

    /// <summary>
    /// Cleared at each Update and set only by SELEXITUPDATE; AI_Behaviour reads it right after
    /// calling Update.
    /// </summary>
    public bool finishAIBehaviourUpdate;

    Timer timer = new Timer();

    /// <summary>
    /// Passed by ref to UpdateAction so an action can keep its progress across frames; AdvanceIndex
    /// sets it back to 0 for the next node.
    /// </summary>
    int actionState;
    bool finishModuleAtEnd;
    bool isWaitEnabled;

    bool skipOneNodeAtEnd;

    AI_Behaviour behaviour;

    public AI_Module(AI_Behaviour behaviour, string module_name, List<AI_Node> list_nodes)
    {
        this.behaviour = behaviour;
        this.module_name = module_name;
        this.list_nodes = list_nodes;
        Init();
    }
    public bool IsModuleFinished { get; set; }

    public void Init()
    {        
        module_current_index = 0;
        isWaitEnabled = false;
        skipOneNodeAtEnd = false;
        IsModuleFinished = false;
        actionState = 0;
        finishModuleAtEnd = false;
    }

    void AdvanceIndex(int advances)
    {

        if (finishModuleAtEnd)
        {
            finishModuleAtEnd = false;
            // Set by a true SELIF, so the index jumps past any list end after the one node that
            // follows: with SELIF at 0 and a performed action at 1, the index becomes 10002 and
            // the module finishes.
            advances = advances + 10000;
        }
        module_current_index+=advances;

        if (skipOneNodeAtEnd)
        {
            skipOneNodeAtEnd = false;
        }

        actionState = 0;
    }


    public void Update()
    {
        finishAIBehaviourUpdate = false;

        while (true)
        {
            if (module_current_index >= list_nodes.Count)
            {
                IsModuleFinished = true;
                return;
            }
            AI_Node node = list_nodes[module_current_index];

            if (node.node_type == NodeType.SELECTOR)
            {
                switch (node.node_value)
                {
                    case "SELEXITUPDATE":
                        finishAIBehaviourUpdate = true;
                        IsModuleFinished = true;
                        return;
                    case "SELFOR":
                        AdvanceIndex(1);
                        continue;
                    case "SELNOK":
                        // When the test fails, the module is marked finished without advancing,
                        // and the return below ends this call.
                        if (!previousNodeResult)
                        {
                            AdvanceIndex(1);
                            continue;
                        }
                        else
                        {
                            IsModuleFinished = true;
                        }
                        break;
                    case "SELOK":
                        if (previousNodeResult)
                        {
                            AdvanceIndex(1);
                            continue;
                        }
                        else
                        {
                            IsModuleFinished = true;
                        }
                        break;
                    case "SELIF":
                        if (previousNodeResult)
                        {
                            AdvanceIndex(1);
                            // A true result runs only the next node and then ends the module; a
                            // false result skips that node with AdvanceIndex(2) and carries on
                            // after it.
                            finishModuleAtEnd = true;
                        }
                        else
                        {
                            AdvanceIndex(2);
                        }
                        continue;
                    case "SELWAIT":
                        if (!isWaitEnabled)
                        {
                            float val = 0;
                            // Unparsable text leaves 0. The timer is started only once per wait,
                            // so later calls just poll it.
                            float.TryParse(list_nodes[module_current_index + 1].node_value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out val);
                            timer.Reset(val);
                            isWaitEnabled = true;
                        }

                        if (timer.Update())
                        {
                            isWaitEnabled = false;
                            AdvanceIndex(2);
                            continue;
                        }
                        break;
                    case "SELPROB":
                        int probPercent = 0;
                        int.TryParse(list_nodes[module_current_index + 1].node_value, out probPercent);
                        // Range with int bounds excludes the top, so roll runs from 1 to 100. A
                        // value of 30 succeeds on rolls 1 to 30; 0 or unparsable text never
                        // succeeds, and 100 always does.
                        int roll = UnityEngine.Random.Range(1, 101);
                        previousNodeResult = roll <= probPercent;
                        AdvanceIndex(2);
                        continue;
                }
            }
            else if (node.node_type == NodeType.ACTION)
            {
                bool actionPerformed;
                bool valueReturned;

                behaviour.iaiHolder.UpdateAction(behaviour.behaviour_name, module_name, node.node_value, node.param1, node.param2, node.param3,out actionPerformed, ref actionState, out valueReturned);
                if(actionPerformed)
                {
                    previousNodeResult = valueReturned;
                    AdvanceIndex(1);
                    continue;
                }
            }
            else if (node.node_type == NodeType.SELECTOR_PARAMETER)
            {
                throw new System.Exception("Error... no flow control detected... Parameters shouldn't update...");
            }

            return;
        }
    }

}
