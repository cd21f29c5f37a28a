/*
 * Each time its object is enabled, waits one second of scaled time and then deactivates the object
 * again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class selfDisable : MonoBehaviour
{
    private void OnEnable()
    {
        StartCoroutine(DisableObject());
    }
    IEnumerator DisableObject()
    {
        yield return new WaitForSeconds(1f);
        gameObject.SetActive(false);
    }
}
