/*
 * Moves an enemy through every object tagged WayPoints, pausing at each one and looping back to
 * the first. A left click on its collider reports a kill to LVLTwoController and destroys it.
 * Touching a ServerEntrance trigger reports a breach instead and also destroys it. The movement
 * code and the waiting coroutine share isWaiting and currentWaypointIndex.
 */
using UnityEngine;

public class EnemyPathFollow : MonoBehaviour
{
    public Transform[] waypoints; 
    public float moveSpeed = 2f; 
    public float waitAtWaypointTime = 1f;
    private int currentWaypointIndex = 0;
    private bool isWaiting = false;
    private Collider2D collider2D;
    private LVLTwoController lvlController;

    void Start()
    {
        collider2D = GetComponent<Collider2D>();
        // The Inspector array is replaced here, and the waypoints follow the order in which the
        // tag search returns them.
        GameObject[] waypointObjects = GameObject.FindGameObjectsWithTag("WayPoints");
        waypoints = new Transform[waypointObjects.Length];

        for (int i = 0; i < waypointObjects.Length; i++)
        {
            waypoints[i] = waypointObjects[i].transform;
        }
    }

    void Update()
    {
        if (waypoints.Length == 0) return;

        if (!isWaiting)
        {
            MoveTowardsWaypoint();
            // The controller is looked up on every frame the enemy moves, which gives the click
            // handler a reference after its first moving frame.
            lvlController = FindObjectOfType<LVLTwoController>();
        }

        if (Input.GetMouseButtonDown(0))
        {
            Vector2 mousePosition2D = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // A zero-length cast tests only the point under the mouse.
            RaycastHit2D hit = Physics2D.Raycast(mousePosition2D, Vector2.zero);

            if (hit.collider == collider2D)
            {
                Debug.Log("HIT");
                lvlController.OnEnemyKilled();
                Destroy(gameObject);
            }
        }
    }

    void MoveTowardsWaypoint()
    {
        Transform targetWaypoint = waypoints[currentWaypointIndex];
        Vector3 direction = (targetWaypoint.position - transform.position).normalized;
        transform.position += direction * moveSpeed * Time.deltaTime;

        if (Vector3.Distance(transform.position, targetWaypoint.position) < 0.1f)
        {
            // The coroutine sets isWaiting before its first yield, so later frames neither move
            // the enemy nor start another wait until the pause ends.
            StartCoroutine(WaitAtWaypoint());
        }
    }

    System.Collections.IEnumerator WaitAtWaypoint()
    {
        isWaiting = true;
        yield return new WaitForSeconds(waitAtWaypointTime);

        // With three waypoints, the index runs 0, 1, 2, 0.
        currentWaypointIndex = (currentWaypointIndex + 1) % waypoints.Length; 
        isWaiting = false; 
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("ServerEntrance"))
        {
            if (lvlController == null)
            {
                lvlController = FindObjectOfType<LVLTwoController>();
            }
            lvlController.EnemyReachedServerRoom();
            Debug.Log("Hacker has reached the server room");
            Destroy(gameObject);
        }
    }
}
