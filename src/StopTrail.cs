/*
 * Deactivates its object timeStay seconds after each enable, restarting the timer every time it is
 * enabled again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StopTrail : MonoBehaviour
{

    public float timeStay = .6f;

    void OnEnable()
    {
        StartCoroutine(StopTrailR());
    }

    IEnumerator StopTrailR()
    {
        yield return new WaitForSeconds(timeStay);
        gameObject.SetActive(false);
    }
}
