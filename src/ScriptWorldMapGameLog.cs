/*
 * Mirrors the saved world-map log into a text field. AddEntry appends a numbered line to the
 * player data, and Update, when its timer fires and the list has grown, appends only the new lines
 * to a StringBuilder and shows the whole text.
 */
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class ScriptWorldMapGameLog : MonoBehaviour
{
    public Text txtLog;

    private int qtyLinesWhenUpdated;

    private Timer timerUpdateGameLog = new Timer();

    private StringBuilder strBuilder;

    private void Start()
    {
        this.timerUpdateGameLog.Reset(0.1f);
        this.qtyLinesWhenUpdated = 0;
        this.strBuilder = new StringBuilder();
        this.txtLog.text = string.Empty;
    }

    private void Update()
    {
        if (this.timerUpdateGameLog.Update() && DataManager.playerData.listWorldMapGameLog.Count > this.qtyLinesWhenUpdated)
        {
            int lineCount = DataManager.playerData.listWorldMapGameLog.Count;

            for (int i = this.qtyLinesWhenUpdated; i < lineCount; i++)
            {
                // A newline goes before every line except the first, so the text never starts with
                // a blank line.
                this.strBuilder.Append(string.Format("{0}{1}", ((i != 0) ? System.Environment.NewLine : string.Empty), DataManager.playerData.listWorldMapGameLog[i]));
            }

            this.qtyLinesWhenUpdated = lineCount;
            this.txtLog.text = this.strBuilder.ToString();
        }
    }

    public static void AddEntry(string msg)
    {
        int count = DataManager.playerData.listWorldMapGameLog.Count;
        // With two entries already stored, the new one is prefixed "3: ".
        DataManager.playerData.listWorldMapGameLog.Add(string.Format("{0}: {1}", count + 1, msg));
    }
}
