/*
 * Moves the cart on each physics step while gameData.coalValue is above zero. While the detector
 * reports currentTarget as still ahead, the cart steps toward it on x and z only and turns by a
 * share of the remaining angle. Otherwise it takes the nearest waypoint and moves on the next
 * step.
 */
using UnityEngine;

public class TrainComponent : MonoBehaviour
{
    public SpeedLevelData targetSpeed;
    public WaypointDetectorComponent waypointDetector;
    public GameData gameData;

    private Transform currentTarget;

    void FixedUpdate()
    {
        // the train only runs while there is coal to burn
        if (gameData.coalValue > 0f) {
            if (waypointDetector.IsWaypointForward(currentTarget))
            {
                MoveTowards(currentTarget);
            }
            else
            {
                currentTarget = waypointDetector.GetNearestWaypoint();
            }
        }
    }

    private void MoveTowards(Transform targetTransform)
    {
        Vector3 directionToTarget = new Vector3(targetTransform.position.x - transform.position.x, 0, targetTransform.position.z - transform.position.z).normalized;

        // At 4 m/s this moves 4 × 0.02 = 0.08 m per step.
        transform.position += directionToTarget * targetSpeed.maxSpeed * Time.fixedDeltaTime;

        float angle = Vector3.SignedAngle(new Vector3(transform.forward.x, 0, transform.forward.z).normalized, directionToTarget, Vector3.up);
        transform.Rotate(Vector3.up, angle * Time.fixedDeltaTime * targetSpeed.rotation);
    }
}
