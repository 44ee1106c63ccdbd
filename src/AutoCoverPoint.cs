/*
 * Marks scene positions as cover points and keeps one static list of all of them, shared by every
 * instance. Each Awake, and the inspector context-menu entry, rebuilds that list from the scene.
 * Each rebuild then gives every point a connected list holding all other points, so with N points
 * each point ends with N - 1 connections. FindClosestCover searches the shared list by
 * straight-line distance. The selection gizmo draws each connection red when a collider blocks the
 * straight line and green when it is clear.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class AutoCoverPoint : MonoBehaviour
{
    /// <summary>
    /// Holds every other cover point, filled by RecalculateConnectedCoverPoints; it is not filtered
    /// by distance or visibility.
    /// </summary>
    public Array connected = new Array();

    /// <summary>
    /// Static, so one list serves all instances. It is replaced as a whole on each rebuild, not
    /// appended to.
    /// </summary>
    [NonSerialized]
    public static Array CoverPoints = new Array();

    [NonSerialized]
    public static float kLineOfSightCapsuleRadius = 0.25f;

    /// <summary>
    /// A linear scan that returns the point nearest pos, or null when the list is empty. The strict
    /// less-than keeps the first point found on a distance tie. Because the scan starts at 1000000,
    /// a point that far or farther is never returned.
    /// </summary>
    public static AutoCoverPoint FindClosestCover(Vector3 pos)
    {
        AutoCoverPoint autoCoverPoint = null;
        float closestDistance = 1000000;
        {
            IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(CoverPoints);
            while (enumerator.MoveNext())
            {
                object obj = enumerator.Current;
                // Array holds untyped objects, so each entry is coerced to AutoCoverPoint before
                // the cast.
                if (!(obj is AutoCoverPoint))
                {
                    obj = RuntimeServices.Coerce(obj, typeof (AutoCoverPoint));
                }
                AutoCoverPoint candidate = (AutoCoverPoint) obj;
                float distance = Vector3.Distance(candidate.transform.position, pos);
                UnityRuntimeServices.Update(enumerator, candidate);
                if (distance < closestDistance)
                {
                    closestDistance = distance;
                    autoCoverPoint = candidate;
                    UnityRuntimeServices.Update(enumerator, candidate);
                }
            }
        }
        return autoCoverPoint;
    }

    [ContextMenu("Update CoverPoints")]
    public virtual void UpdateCoverPoints()
    {
        RebuildCoverPointList();
    }

    /// <summary>
    /// Every point rebuilds the whole list in its own Awake. A scene with 10 points therefore runs
    /// the rebuild 10 times, each doing 10 x 10 checks.
    /// </summary>
    public virtual void Awake()
    {
        RebuildCoverPointList();
    }

    public virtual void OnDrawGizmos()
    {
        Gizmos.DrawIcon(transform.position, "fpsNAV.psd");
    }

    public virtual void OnDrawGizmosSelected()
    {
        // If the shared list is empty, it is rebuilt first so that connected matches the scene's
        // points before lines are drawn.
        if (CoverPoints.length == 0)
        {
            RebuildCoverPointList();
        }
        {
            IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(connected);
            while (enumerator.MoveNext())
            {
                object obj = enumerator.Current;
                if (!(obj is AutoCoverPoint))
                {
                    obj = RuntimeServices.Coerce(obj, typeof (AutoCoverPoint));
                }
                AutoCoverPoint autoCoverPoint = (AutoCoverPoint) obj;
                // Linecast returns true when any collider lies on the segment between the two
                // points, so red marks a blocked connection and green a clear one.
                if (Physics.Linecast(transform.position, autoCoverPoint.transform.position))
                {
                    Gizmos.color = Color.red;
                    Gizmos.DrawLine(transform.position, autoCoverPoint.transform.position);
                    UnityRuntimeServices.Update(enumerator, autoCoverPoint);
                }
                else
                {
                    Gizmos.color = Color.green;
                    Gizmos.DrawLine(transform.position, autoCoverPoint.transform.position);
                    UnityRuntimeServices.Update(enumerator, autoCoverPoint);
                }
            }
        }
    }

    public virtual void RebuildCoverPointList()
    {
        // FindObjectsOfType returns only active objects, so inactive cover points are left out of
        // the list.
        object[] objs = UnityEngine.Object.FindObjectsOfType(typeof (AutoCoverPoint));
        CoverPoints = new Array(objs);
        {
            IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(CoverPoints);
            while (enumerator.MoveNext())
            {
                object obj = enumerator.Current;
                if (!(obj is AutoCoverPoint))
                {
                    obj = RuntimeServices.Coerce(obj, typeof (AutoCoverPoint));
                }
                AutoCoverPoint autoCoverPoint = (AutoCoverPoint) obj;
                // Connections are computed only after the list is complete, because each point
                // builds its connections from the full list.
                autoCoverPoint.RecalculateConnectedCoverPoints();
                UnityRuntimeServices.Update(enumerator, autoCoverPoint);
            }
        }
    }

    public virtual void RecalculateConnectedCoverPoints()
    {
        // Starting from a new Array drops connections to points that are no longer in the list.
        connected = new Array();
        {
            IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(CoverPoints);
            while (enumerator.MoveNext())
            {
                object obj = enumerator.Current;
                if (!(obj is AutoCoverPoint))
                {
                    obj = RuntimeServices.Coerce(obj, typeof (AutoCoverPoint));
                }
                AutoCoverPoint autoCoverPoint = (AutoCoverPoint) obj;
                // Skips the point itself, so a point is never connected to itself.
                if (autoCoverPoint != this)
                {
                    connected.Add(autoCoverPoint);
                    UnityRuntimeServices.Update(enumerator, autoCoverPoint);
                }
            }
        }
    }

    public virtual void Main()
    {
    }
}
