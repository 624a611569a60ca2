/*
 * On the first level of the first group, replays the autorun list as scripted input by setting the
 * shared input after each entry's delay, then hands input back when the list ends.
 */
using JalbeNor;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AutoRun : MonoBehaviour
{
    public static AutoRun Instance;
    [HideInInspector]
    public bool isAutoRun;
    public List<AutoRunAction> autorun = new List<AutoRunAction>();
    void Start()
    {
        Instance = this;
       
        if (LevelManager.GetCurrentGroup() == 1 && LevelManager.GetCurrentLevelInCurrentGroup() == 1)
        {
            isAutoRun = true;
            InPuts.Instance.isAutoInput = true;


            StartCoroutine(StartAutoRun());
           

        }
    }
    IEnumerator StartAutoRun()
    {
        yield return new WaitForSeconds(0f);
        foreach (AutoRunAction ARA in autorun)
        {
            // Delays add up, so entries with duriction 1 and 2 apply their actions at about 1s and
            // 3s.
            yield return new WaitForSeconds(ARA.duriction);
            InPuts.Instance.CurrentInput = ARA.action;
        }
        // Auto mode is cleared only after the last action is applied.
        isAutoRun = false;
        InPuts.Instance.isAutoInput = false;
    }
}
