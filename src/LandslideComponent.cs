/*
 * Moves a boulder-spawning landslide along waypoints behind the player once the run starts. Its
 * speed grows steadily. It reports its distances to the player and cart to the HUD and ends the
 * run on contact with the player. Waypoint choice relies on the child WaypointDetectorComponent,
 * which tracks the waypoints inside its trigger.
 */
using System.Collections.Generic;
using UnityEngine;

public class LandslideComponent : MonoBehaviour
{
    public List<GameObject> boulderPrefabs;
    public WaypointDetectorComponent waypointDetector;

    public FloatVariable initialSpeed; //instance of scriptable oject
    public FloatVariable speedIncreasePerMinute;
    public GameData gameData;

    /// <summary>
    /// Half-width of the random sideways spread of new boulders.
    /// </summary>
    private readonly float generationDx = 15;

    private HudComponent hud;

    private float landslideSpeed; //runtime speed
    private Transform currentTarget;
    private bool playerKilled = false;

    private void Start()
    {
        hud = FindObjectOfType<HudComponent>();
        landslideSpeed = initialSpeed.Value;

        RefreshHud();
    }

    void FixedUpdate()
    {
        if (Time.frameCount % 70 == 3)   //spawn less rocks to lower realtime compute time
        {
            SpawnPrefab();
        }

        if (Time.frameCount % 10 == 5)   //update hud
        {
            RefreshHud();
        }

        if (gameData.start) {
            Move();
            // Inside FixedUpdate, Time.deltaTime is the fixed step. With 6 per minute, the speed
            // rises by 0.1 per second.
            landslideSpeed += speedIncreasePerMinute.Value * Time.deltaTime * (1f / 60);    //slowly increase the landslide speed
        }
    }

    void Move()
    {
        if (!playerKilled) {
            // The landslide keeps heading for its target while the target is still inside the
            // detector's trigger. Otherwise, or when the target is null or destroyed, it picks the
            // nearest detected waypoint, and it does not move on that step.
            if (waypointDetector.IsWaypointForward(currentTarget))   //avant
            {
                MoveTowards(currentTarget);
            }
            else//arrière
            {
                currentTarget = waypointDetector.GetNearestWaypoint();
            }
        }
    }

    void SpawnPrefab()
    {
        var newSpawn = Instantiate(boulderPrefabs[Random.Range(0, boulderPrefabs.Count)], transform.position, Quaternion.identity, transform);
        // Random local z offset in [-15, 15).
        newSpawn.transform.localPosition += new Vector3(0, 0, Random.Range(-generationDx, generationDx));
    }

    void RefreshHud()
    {
        // Straight-line distances. Objects tagged "Player" and "Cart" must exist.
        float playerDistance = Vector3.Distance(transform.position, GameObject.FindGameObjectWithTag("Player").transform.position);
        hud.SetPlayerDistance(playerDistance);

        float cartDistance = Vector3.Distance(transform.position, GameObject.FindGameObjectWithTag("Cart").transform.position);
        hud.SetCartDistance(cartDistance);
    }

    private void MoveTowards(Transform targetTransform)
    {
        // Flattened to the horizontal plane, so a height difference does not reduce horizontal
        // speed.
        Vector3 toTarget = new Vector3(targetTransform.position.x - transform.position.x, 0, targetTransform.position.z - transform.position.z);
        Vector3 directionToTarget = toTarget.normalized;
        Vector3 force = directionToTarget * landslideSpeed;

        transform.position += force * Time.fixedDeltaTime;

        // The turn is proportional to the signed angle between the landslide's right axis and the
        // direction to the target, so it turns faster when far off course.
        float angle = Vector3.SignedAngle(new Vector3(transform.right.x, 0, transform.right.z).normalized, directionToTarget, Vector3.up);
        transform.Rotate(Vector3.up, angle * Time.fixedDeltaTime * 3);
    }

    // Kill one player collide with
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // Set before Kill so the game-over screen can compute the time played.
            gameData.endTime = System.DateTime.Now;
            other.GetComponent<PlayerMovement>().Kill();
            playerKilled = true;
        }
    }
}
