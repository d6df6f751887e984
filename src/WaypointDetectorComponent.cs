/*
 * Tracks the waypoints inside this trigger for the parent landslide and answers two questions:
 * which one is nearest to the parent, and whether a given one is still inside.
 */
using System.Collections.Generic;
using UnityEngine;

public class WaypointDetectorComponent : MonoBehaviour
{
    private List<Transform> detectedWaypoints = new List<Transform>();
    private Transform cart;

    void Awake()
    {
        // Distances are measured from the parent, not from this detector.
        cart = transform.parent;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Waypoint")) {
            // Duplicates are skipped so that each waypoint is listed at most once.
            if (!detectedWaypoints.Contains(other.transform))
            {
                detectedWaypoints.Add(other.transform);
            }
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Waypoint")) {
            if (detectedWaypoints.Contains(other.transform))
            {
                detectedWaypoints.Remove(other.transform);
            }
        }
    }

    public Transform GetNearestWaypoint()
    {
        if (detectedWaypoints.Count == 0) return null;
        var shortestWaypoint = detectedWaypoints[0];
        bool nullWaypointDetected = false;
        foreach (Transform waypoint in detectedWaypoints)
        {
            // Keeps the closest live waypoint. A destroyed first entry tests as false and is
            // replaced by the first live one.
            if (!shortestWaypoint || (waypoint && Vector3.Distance(cart.position, shortestWaypoint.position) > Vector3.Distance(cart.position, waypoint.position)))
            {
                shortestWaypoint = waypoint;
            }

            if (!shortestWaypoint || !waypoint)
                nullWaypointDetected = true;
        }

        // Cleanup runs after the loop because the list cannot be changed during foreach. If every
        // entry was destroyed, the returned reference tests as null.
        if (nullWaypointDetected)
            CleanUpDeadWaypoints();


        return shortestWaypoint;
    }


    private void CleanUpDeadWaypoints()
    {
        List<Transform> newList = new List<Transform>();
        foreach (var item in detectedWaypoints)
        {
            if (item)
            {
                newList.Add(item);
            }
        }
        detectedWaypoints = newList;
    }

    public bool IsWaypointForward(Transform waypoint)
    {
        // A waypoint counts as forward only while it is live and still in the list, that is, still
        // inside the trigger.
        return waypoint && detectedWaypoints.Contains(waypoint);
    }
}
