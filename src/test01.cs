/*
 * Shows nested coroutines: Start runs Test, which waits on Test01 (started by name), which waits
 * on LoadMoney of the assigned test02. The logs appear in order: test start, test 01 start,
 * LoadMoney's two lines, test 01 finish, test end.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class test01 : MonoBehaviour
{
    public test02 test;

    public virtual void Start()
    {
        StartCoroutine(Test());
    }

    public virtual IEnumerator Test()
    {
        Debug.Log("test  - start ");
        yield return StartCoroutine("Test01");
        Debug.Log("test - end ");
    }

    public virtual IEnumerator Test01()
    {
        Debug.Log("test 01 - start ");
        // test must be assigned in the inspector, or this line throws and the finish logs never
        // run.
        yield return StartCoroutine(test.LoadMoney());
        Debug.Log("test 01 - finish");
    }

    public virtual void Main()
    {
    }
}
