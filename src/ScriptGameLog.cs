/*
 * Keeps a rolling on-screen log of the last four messages. Any caller can add a line through the
 * static Log, which numbers each message and drops the oldest. LateUpdate redraws the Text through
 * the static _inst reference every 0.1 s.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ScriptGameLog : MonoBehaviour
{
	public static ScriptGameLog _inst;
    public const int MAX_QTY_LINES = 4;
    public Text txtLog;
    public static int currentTurn;
    /// <summary>
    /// Never reset in Awake, so message numbers keep counting even after the list has been cleared.
    /// </summary>
    private static int globalLogCounterForRealTime = 1;
    private static List<string> listLog = new List<string>();

    private Timer timerRefreshLog = new Timer();

    public ScriptGameLog()
	{
        _inst = this;
	}

	#region Monobehaviour Functions

	// Use this for initialization
	void Start ()
    {
        timerRefreshLog.Reset(0.1f);
	}

    void Awake()
    {
        txtLog.text = string.Empty;
        // The list is static and outlives the component, so Awake empties it for each new
        // instance.
        listLog.Clear();
        currentTurn = 1;
    }

    void LateUpdate()
    {
        if (timerRefreshLog.Update())
            RefreshLog();
    }

    #endregion

    private static string GetLogStr()
    {
        return string.Join(System.Environment.NewLine, listLog);
    }

    private static void RefreshLog()
    {
        string txt = GetLogStr();
        // So the refresh can take effect
        _inst.txtLog.enabled = false;
        _inst.txtLog.enabled = true;
        if (_inst.txtLog.text == txt)
            return;
        _inst.txtLog.text = txt;
    }

    public static void Log(string msg)
    {
        // For example, with four lines held, the fifth call stores "5: msg". The count is then 5,
        // which exceeds 4, so "1: ..." is removed.
        listLog.Add(string.Format("{0}: {1}", globalLogCounterForRealTime++, msg));
        if (listLog.Count > MAX_QTY_LINES)
            listLog.RemoveAt(0);
    }
}
