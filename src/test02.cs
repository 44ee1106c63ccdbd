/*
 * Provides a coroutine that prints, waits one frame through yield null, and prints again; test01
 * waits on it.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class test02 : MonoBehaviour
{
    public virtual IEnumerator LoadMoney()
    {
        print("loadmoney test started");
        yield return null;
        print("loadmoney test finished");
    }

    public virtual void Main()
    {
    }
}
