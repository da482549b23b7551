// The start (host): stands in for Unity's prefab files that the world map's inspector fields reference
// (Resources/Prefabs/WorldMapActionRow and WorldMapConditionRow): an action row (number, description and three
// option buttons whose UI click calls the row's OnClic with the button's number) and a condition row (its
// green and red texts).
using UnityEngine;
using UnityEngine.UI;

namespace Host.Prefabs
{
    public static class WorldMapRows
    {
        [PrefabBuilder("WorldMapActionRow")]
        public static void BuildActionRow(GameObject root)
        {
            var row = root.AddComponent<ScriptWorldMapActionRow>();
            row.txtActionNumber = Host.Build.Text("Number", root, "", -4.8f, 0);
            row.txtActionDescription = Host.Build.Text("Description", root, "", -1.5f, 0);
            row.optionButtons = new ScriptWorldMapActionRow.OptionButton[3];
            for (int i = 0; i < 3; i++)
            {
                int number = i + 1;
                var goOption = Host.Build.Go("Option" + number, root, 1.8f + 1.3f * i, 0);
                // Bound to this row, so each copy's button calls its own row (as Unity copies the inspector's call).
                goOption.AddComponent<Button>().onClick.AddListener(() => row.OnClic(number));
                row.optionButtons[i].txtButton = Host.Build.Text("Text", goOption, "");
            }
        }

        [PrefabBuilder("WorldMapConditionRow")]
        public static void BuildConditionRow(GameObject root)
        {
            var row = root.AddComponent<ScriptWorldMapConditionRow>();
            row.txtCondition_Green = Host.Build.Text("Green", root, "");
            row.txtCondition_Red = Host.Build.Text("Red", root, "");
        }
    }
}
