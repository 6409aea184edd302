/*
 * Holds an event name and up to ten named parameters and hands both to Unity Analytics CustomEvent
 * when SendEvent is called; subclasses fill the parameters with SetParam.
 */
using UnityEngine;
using System.Collections.Generic;
using AnalyticsEvent = UnityEngine.Analytics.AnalyticsEvent;
using AnalyticsResult = UnityEngine.Analytics.AnalyticsResult;
//---------------------------------------------------------
public class AnalyticsEvent_BaseEvent
{
    // The maximum number of segments allowed for each event.
    private static int MaxParams = 10;

    private Dictionary<string, object> m_Params;
    private string m_EventName = string.Empty;

    //---------------------------------------------------------
    public AnalyticsEvent_BaseEvent()
    {
        m_Params = new Dictionary<string, object>();
    }

    //---------------------------------------------------------
    public string EventName
    {
        set { m_EventName = value; }
    }

    //---------------------------------------------------------
    protected int ParamsCount
    {
        // Counts stored parameters; AE_TurnStats uses it to number its card parameters.
        get { return m_Params.Count; }
    }

    //---------------------------------------------------------
    public Dictionary<string, object> Params
    {
        // Returns the live dictionary, not a copy.
        get { return m_Params; }
    }

    //---------------------------------------------------------
    public bool SetParam(string p_ParamName, object p_ParamValue)
    {
        // An existing name is overwritten even when ten are stored; a new name is added only below
        // the cap, and false tells the caller the value was dropped.
        if (m_Params.ContainsKey(p_ParamName))
            m_Params[p_ParamName] = p_ParamValue;
        else if (m_Params.Count < MaxParams)
            m_Params.Add(p_ParamName, p_ParamValue);
        else
        {
            return false;
        }
        return true;
    }

    //---------------------------------------------------------
    public void SendEvent()
    {
        UnityEngine.Analytics.Analytics.CustomEvent(m_EventName, m_Params);
    }
}
