/*
 * Collects the localized strategy-guide texts for one level. Single values come from keys built as
 * prefix plus level number, such as sg_top_3. Lists come from numbered keys such as sg_task_3_0,
 * sg_task_3_1 and so on. The parameterless constructor leaves every field empty, and
 * XmlSerializer, which is imported here, needs such a constructor to create the type.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;
using TimeManagerEngine;

public class StrategyGuideStructure
{
    public int Level;
    public List<string> SGTasks = new List<string>();
    public string SGTop;
    public string SGTime;
    public List<string> SGHints = new List<string>();
    public string SGExtraTask;

    public const string TIME_KEY = "sg_time_";
    public const string TASK_KEY = "sg_task_";
    public const string TOP_KEY = "sg_top_";
    public const string HINT_KEY = "sg_hint_";
    public const string EXTRA_TASK_KEY = "sg_extratask_";

    public StrategyGuideStructure()
    {
    }

    public StrategyGuideStructure(int levelNumber)
    {
        Level = levelNumber;

        SGTop = GetLocalizationString(TOP_KEY + levelNumber);
        SGTime = GetLocalizationString(TIME_KEY + levelNumber);
        GetLocalizationList(SGTasks, TASK_KEY);
        SGExtraTask = GetLocalizationString(EXTRA_TASK_KEY + levelNumber);
        GetLocalizationList(SGHints, HINT_KEY);
    }

    private string GetLocalizationString(string key)
    {
        return LocalizationManager.GetLocalizedString(key);
    }

    private void GetLocalizationList(List<string> ResList, string ResKey)
    {
        // The starting values only make the loop condition true on entry. In practice the loop
        // ends through the return statement.
        int i = 0;
        string newKey = string.Empty;
        string val = "result";
        while (newKey != val)
        {
            newKey = ResKey + Level + "_" + i;
            val = GetLocalizationString(newKey);
            // A lookup that returns the key unchanged counts as the end of the list. Example: if
            // sg_hint_3_2 comes back as itself, only indexes 0 and 1 are added. Numbering must
            // therefore start at 0 with no gaps.
            if (newKey == val)
                return;

            ResList.Add(val);
            i++;
        }
    }
}
