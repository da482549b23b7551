/*
 * Stores one node: its type, its text and three float parameters. For an ACTION node the
 * constructor takes each number written between $PnS$ and $PnE$ markers out of the text. For
 * example, "Move$P1S$2.5$P1E$" gives the text "Move" and param1 2.5, while param2 and param3 stay
 * at float.MaxValue.
 */
using UnityEngine;

public struct AI_Node
{
    public NodeType node_type;
    public string node_value;
    public float param1, param2, param3;
    
    public AI_Node(NodeType node_type, string node_value)
    {
        this.node_type = node_type;
        this.node_value = node_value;
        // float.MaxValue is what a parameter keeps when the text does not supply it.
        param1 = float.MaxValue;
        param2 = float.MaxValue;
        param3 = float.MaxValue;

        //Treat ACTION Parameters
        if (node_type == NodeType.ACTION)
        {
            // These starts only decide whether a parameter is present. param2 and param3 are
            // searched again below, because removing an earlier marker shifts their positions.
            int param1_start = node_value.IndexOf("$P1S$");
            int param2_start = node_value.IndexOf("$P2S$");
            int param3_start = node_value.IndexOf("$P3S$");

            //Parse Param 1
            if (param1_start > -1)
            {
                int param1_end = node_value.IndexOf("$P1E$");
                // Each marker is five characters long. With "$P1S$2.5$P1E$", start is 0 and end is
                // 8, so the length is 3 and Substring(5, 3) is "2.5". A missing end marker makes
                // the length negative, and Substring throws.
                int calculatedParamSize = param1_end - param1_start - 5;
                param1_start = param1_start + 5;
                string param1_text = node_value.Substring(param1_start, calculatedParamSize);
                param1 = float.Parse(param1_text, System.Globalization.CultureInfo.InvariantCulture);
                // The marker is removed with the text as written, so "1.50" goes as well as "1.5";
                // values are read with a dot whatever the machine's culture.
                node_value = node_value.Replace("$P1S$" + param1_text + "$P1E$", string.Empty);
            }

            //Parse Param 2
            if (param2_start > -1)
            {
                param2_start = node_value.IndexOf("$P2S$");
                int param2_end = node_value.IndexOf("$P2E$");
                int calculatedParamSize = param2_end - param2_start - 5;
                param2_start = param2_start + 5;
                string param2_text = node_value.Substring(param2_start, calculatedParamSize);
                // As for param1, text that is not a number makes float.Parse throw, which stops
                // construction of the node.
                param2 = float.Parse(param2_text, System.Globalization.CultureInfo.InvariantCulture);
                node_value = node_value.Replace("$P2S$" + param2_text + "$P2E$", string.Empty);
            }

            //Parse Param 3
            if (param3_start > -1)
            {
                param3_start = node_value.IndexOf("$P3S$");
                int param3_end = node_value.IndexOf("$P3E$");
                int calculatedParamSize = param3_end - param3_start - 5;
                param3_start = param3_start + 5;
                string param3_text = node_value.Substring(param3_start, calculatedParamSize);
                param3 = float.Parse(param3_text, System.Globalization.CultureInfo.InvariantCulture);
                node_value = node_value.Replace("$P3S$" + param3_text + "$P3E$", string.Empty);
            }

            // The action name without its markers is what the holder is given.
            this.node_value = node_value;
        }


    }
}
