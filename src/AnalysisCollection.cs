/*
 * Keeps running integer totals per action name in one scene object, then sends each total as its
 * own analytics event, tagged with the selected character's name. Awake keeps the first instance
 * and destroys any later duplicate. The static helper class forwards every call to that instance,
 * so RegistData and PostAnalysis need it to exist first.
 */
using System.Collections.Generic;
using UnityEngine;

public class AnalysisCollection : MonoBehaviour
{
    private static AnalysisCollection s_instance;

    public static AnalysisCollection Instance
    {
        get
        {
            return s_instance;
        }
    }

    private Dictionary<string, int> dataAnalysis;

    private void Awake()
    {
        if (s_instance != null && s_instance.GetInstanceID() != GetInstanceID())
        {
            Destroy(gameObject);
            return;
        }
        s_instance = this;

        dataAnalysis = new Dictionary<string, int>();

    }
    private void OnDestroy()
    {
        if (s_instance == this)
        {
            s_instance = null;
        }
    }

    /// <summary>
    /// The first call for a key stores value as-is and later calls add to it, e.g. ("jump", 2) then
    /// ("jump", 3) leaves 5.
    /// </summary>
    public void RegistData(string action, int value)
    {
        if (!dataAnalysis.ContainsKey(action))
        {
            dataAnalysis.Add(action, value);
            return;
        }
        dataAnalysis[action] += value;
    }
    /// <summary>
    /// The totals are not cleared, so a second call sends the same totals again plus anything added
    /// since.
    /// </summary>
    public void PostAnalysis()
    {
        string catetory = CharacterManagers.Instance.CharacterSelected.config.nameCharacter.ToString();
        foreach (var analysis in dataAnalysis)
        {
            DataAnalysis data = new DataAnalysis()
            {
                catetory = catetory,
                action = analysis.Key,
                value = analysis.Value,
            };

            data.PostAnalysis();
        }
    }
}

public static class AnalysisCollectionExtension
{
    /// <summary>
    /// Keys by ToString of the argument, so an enum member is counted under its name.
    /// </summary>
    public static void RegistData<T>(T action, int value)
    {
        RegistData(action.ToString(), value);
    }

    public static void RegistData(string action, int value)
    {
        AnalysisCollection.Instance.RegistData(action, value);
    }

    public static void PostAnalysis()
    {
        AnalysisCollection.Instance.PostAnalysis();
    }
}
