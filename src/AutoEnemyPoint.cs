/*
 * Marks scene positions as enemy points and keeps one static list of them, shared by every
 * instance. Each Awake, and the context-menu entry, rebuilds the list from the active objects in
 * the scene. Each rebuild then gives every point a connected list of all the other points.
 * FindClosestEnemy scans that shared list for the nearest point within a fixed range.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class AutoEnemyPoint : MonoBehaviour
{
    public Array connected = new Array();

    [NonSerialized]
    public static Array EnemyPoints = new Array();

    [NonSerialized]
    public static float kLineOfSightCapsuleRadius = 0.25f;

    public static AutoEnemyPoint FindClosestEnemy(Vector3 pos)
    {
        AutoEnemyPoint autoEnemyPoint = null;
        // Only points closer than 100 units can be returned. If every point is 100 or farther, or
        // none exist, the result is null. A point at 40 beats one at 60, because each closer match
        // lowers the limit.
        float closestDistance = 100;
        {
            IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(EnemyPoints);
            while (enumerator.MoveNext())
            {
                object obj = enumerator.Current;
                if (!(obj is AutoEnemyPoint))
                {
                    obj = RuntimeServices.Coerce(obj, typeof (AutoEnemyPoint));
                }
                AutoEnemyPoint candidate = (AutoEnemyPoint) obj;
                float distance = Vector3.Distance(candidate.transform.position, pos);
                UnityRuntimeServices.Update(enumerator, candidate);
                if (distance < closestDistance)
                {
                    closestDistance = distance;
                    autoEnemyPoint = candidate;
                    UnityRuntimeServices.Update(enumerator, candidate);
                }
            }
        }
        return autoEnemyPoint;
    }

    [ContextMenu("Update EnemyPoints")]
    public virtual void UpdateEnemyPoints()
    {
        RebuildEnemyPointList();
    }

    public virtual void Awake()
    {
        // Each point rebuilds the whole list in its own Awake, so N points cause N rebuilds, each
        // connecting every point to all others.
        RebuildEnemyPointList();
    }

    public virtual void RebuildEnemyPointList()
    {
        object[] objs = UnityEngine.Object.FindObjectsOfType(typeof (AutoEnemyPoint));
        // Replaces the static list rather than adding to it, so points that are no longer found
        // are dropped.
        EnemyPoints = new Array(objs);
        {
            IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(EnemyPoints);
            while (enumerator.MoveNext())
            {
                object obj = enumerator.Current;
                if (!(obj is AutoEnemyPoint))
                {
                    obj = RuntimeServices.Coerce(obj, typeof (AutoEnemyPoint));
                }
                AutoEnemyPoint autoEnemyPoint = (AutoEnemyPoint) obj;
                autoEnemyPoint.RecalculateConnectedEnemyPoints();
                UnityRuntimeServices.Update(enumerator, autoEnemyPoint);
            }
        }
    }

    public virtual void RecalculateConnectedEnemyPoints()
    {
        connected = new Array();
        {
            IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(EnemyPoints);
            while (enumerator.MoveNext())
            {
                object obj = enumerator.Current;
                if (!(obj is AutoEnemyPoint))
                {
                    obj = RuntimeServices.Coerce(obj, typeof (AutoEnemyPoint));
                }
                AutoEnemyPoint autoEnemyPoint = (AutoEnemyPoint) obj;
                // Skips the point itself, so its connected list holds only the other points.
                if (autoEnemyPoint != this)
                {
                    connected.Add(autoEnemyPoint);
                    UnityRuntimeServices.Update(enumerator, autoEnemyPoint);
                }
            }
        }
    }

    public virtual void Main()
    {
    }
}
