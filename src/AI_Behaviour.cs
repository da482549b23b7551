/*
 * Builds a named behaviour from GameManagerScript.listAITextLines. Every line whose behaviour_name
 * matches becomes an AI_Node, the nodes are grouped by module_name, and each group becomes an
 * AI_Module. Update runs the current module; when it finishes, the next one starts in the same
 * call, wrapping to the first after the last. A module that raises finishAIBehaviourUpdate sends
 * the behaviour back to its first module and ends the call.
 */
using System.Collections.Generic;
using UnityEngine;

public class AI_Behaviour
{

    
    public string behaviour_name;
    List<AI_Module> list_modules;

    public IAIHolder iaiHolder;


    public AI_Behaviour(IAIHolder iaiHolder,string behaviour_name)
    {
        this.iaiHolder = iaiHolder;

        this.behaviour_name = behaviour_name;
        this.list_modules = new List<AI_Module>();


        var dicModules = new Dictionary<string, List<AI_Node>>();


        bool behaviourFound = false;
        //Separe nodes per modules
        foreach (var line in GameManagerScript.listAITextLines)
        {
            if (line.behaviour_name == behaviour_name)
            {
                behaviourFound = true;
                if (!dicModules.ContainsKey(line.module_name)) 
                {
                    dicModules.Add(line.module_name, new List<AI_Node>());
                }
                dicModules[line.module_name].Add(new AI_Node(ConvertToNodeType(line.val), line.val));
            }
        }

        // Without this check list_modules would be empty and Init would fail on index 0.
        if(behaviourFound == false)
            throw new System.Exception("AI Behaviour not found... "+behaviour_name);

        //Create modules
        foreach (var moduleName in dicModules.Keys)
        {
            list_modules.Add(new AI_Module(this, moduleName, dicModules[moduleName]));            
        }
        Init();
    }

    private int current_module_index;

    public void Init()
    {
        current_module_index = 0;
        list_modules[current_module_index].Init();
    }
    public void Update()
    {
        bool updateAgain;
        do
        {
            AI_Module module = list_modules[current_module_index];

            if(module.IsModuleFinished)
            {
                current_module_index++;
                if (current_module_index >= list_modules.Count)
                    current_module_index = 0;
                module = list_modules[current_module_index];
                module.Init();
            }

            module.Update();
            if (module.finishAIBehaviourUpdate)
            {
                current_module_index = 0;
                module = list_modules[current_module_index];
                module.Init();
                return;
            }

            // The loop chains into the next module only while one follows it. After the last
            // module finishes, the wrap to module 0 waits for the next Update: with three modules,
            // finishing index 2 ends the loop.
            updateAgain = module.IsModuleFinished && current_module_index + 1 < list_modules.Count;
        } while (updateAgain);
    }


    /// <summary>
    /// Only these seven SEL names become selectors; any other text, including the numbers that
    /// follow SELWAIT and SELPROB, becomes an ACTION node.
    /// </summary>
    NodeType ConvertToNodeType(string value)
    {
        switch(value)
        {
            case "SELFOR":
            case "SELNOK":
            case "SELOK":
            case "SELIF":
            case "SELWAIT":
            case "SELPROB":
            case "SELEXITUPDATE":
                return NodeType.SELECTOR;
        }
        return NodeType.ACTION;
    }


}
