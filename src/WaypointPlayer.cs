/*
 * Moves a car from waypoint to waypoint with the inherited pathfinding, drawing its route and
 * handling crashes. Start gathers every Waypoint-tagged node into map and aims at a starting node;
 * each Update plans a path to map[nextPos], steers and moves along it, redraws it and advances
 * nextPos on arrival. An Objective removes the car at once, an NPCRight or NPCLeft car starts a
 * crash that removes it about 0.7 seconds later, and both lower state.activeCars by one.
 */
using UnityEngine;

public class WaypointPlayer : Pathfinding {

    CharacterController controller;
    LineRenderer lineRenderer;
    WaypointNode[] map;
    /// <summary>
    /// Index into map of the waypoint being driven to; it stops at the last index.
    /// </summary>
    int nextPos;
    RoadState state;
    /// <summary>
    /// Crash clock: zero while idle, otherwise seconds since the last NPC hit.
    /// </summary>
    float timer;

    GameObject otherCarGO;

	// Use this for initialization
	void Start () {
        GameObject[] wp = GameObject.FindGameObjectsWithTag("Waypoint");
        map = new WaypointNode[wp.Length];
        for (int i = 0; i < wp.Length; i++ )
        {
            map[i] = wp[i].GetComponent<WaypointNode>();
            map[i].ID = i;
        }

        state = GameObject.Find("LevelState").GetComponent<RoadState>();

        controller = gameObject.GetComponent<CharacterController>();
        lineRenderer = gameObject.GetComponent<LineRenderer>();

        findInitialPoint();

        timer = 0;
	}

    private void findInitialPoint()
    {
        // Keeps a node only if both its x and z gaps beat the best so far, so it need not be the
        // nearest: with best gaps 5 and 1, a node at 1 and 2 is rejected.
        float dx = int.MaxValue;
        float dz = int.MaxValue;
        int minimumPos = 0;
        for (int i = 0; i < map.Length; ++i)
        {
            float currentdx = map[i].position.x - transform.position.x;
            float currentdz = map[i].position.z - transform.position.z;
            if (currentdx < 0) currentdx *= -1f;
            if (currentdz < 0) currentdz *= -1f;
            if (currentdx < dx && currentdz < dz)
            {
                dx = currentdx;
                dz = currentdz;
                minimumPos = i;
                nextPos = minimumPos;
            }
        }
        
        // Needs at least one Waypoint, as map[0] is read even when the loop runs zero times.
        FindPath(transform.position, map[minimumPos].position);
    }
	
	// Update is called once per frame
	void Update () {
        // Plans each frame from the current position toward map[nextPos].
        FindPath();

        if (Path.Count > 0)
        {
            Vector3 nextPoint = new Vector3(Path[0].x, gameObject.transform.position.y, Path[0].z);

            Quaternion look = Quaternion.LookRotation(nextPoint - transform.position);

            // Turns a fraction 3 × deltaTime of the remaining angle, about 0.05 per frame at 60
            // fps.
            transform.rotation = Quaternion.Slerp(transform.rotation, look, 3.0f * Time.deltaTime);

            // Turns before moving: the move may drop the last point of the path.
            MoveMethod();
        }
        DrawPath();

        // Arrival means within 0.5 units on both x and z; at the last waypoint nextPos stays where
        // it is.
        if (transform.position.x <= map[nextPos].position.x + 0.5f && transform.position.x >= map[nextPos].position.x - 0.5f && transform.position.z <= map[nextPos].position.z + 0.5f && transform.position.z >= map[nextPos].position.z - 0.5f)
        {
            if (nextPos < map.Length - 1)
            {
                nextPos++;
            }
        }
   

        // Once the crash timer passes 0.7 seconds the car is removed; Destroy waits until the
        // frame ends, so activeCars is still lowered.
        if (timer != 0)
        {
            timer += Time.deltaTime;
            if (timer > 1)
            {
                timer = 0;
            }
            else
            {
                if (timer > 0.7f)
                    {
                         ParticleSystem childparticle = gameObject.GetComponentInChildren<ParticleSystem>();
             
                         childparticle.startSize = 1;

                        Destroy(gameObject);
                        state.activeCars--;
                    }
            }
        }
    }

    void FindPath()
    {
        FindPath(transform.position, map[nextPos].position);
    }

    void MoveMethod()
    {
        if (Path.Count > 0)
        {
            Vector3 direction = (Path[0] - transform.position).normalized;
            // SimpleMove ignores the y part of the velocity and adds gravity, so this drives at
            // about 10 units per second across the ground.
            controller.SimpleMove(direction * 10.0f);

           
            // Compares Path[0] with a point one unit below the object and drops it once within 1
            // unit.
            if (Vector3.Distance(transform.position - Vector3.up, Path[0]) < 1f)
            {
                Path.RemoveAt(0);
            }
        }
    }


    void DrawPath()
    {
        if (Path.Count > 0)
        {
            lineRenderer.SetVertexCount(Path.Count);
            for (int i = 0; i < Path.Count; i++)
            {
                lineRenderer.SetPosition(i, Path[i] + Vector3.up);
            }
        }
        else
        {
            lineRenderer.SetVertexCount(0);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag.CompareTo("Objective") == 0)
        {
            Destroy(gameObject);
            state.activeCars--;

        }
        if (other.gameObject.tag.CompareTo("NPCRight") == 0 || other.gameObject.tag.CompareTo("NPCLeft") == 0)
        {
             Animation anim = gameObject.GetComponent<Animation>();
             anim["CarCrash"].speed = 1.0f;
             anim.Play("CarCrash");

            // Each NPC hit restarts the timer, since nothing here blocks a second crash.
            timer = Time.deltaTime;

             ParticleSystem childparticle = gameObject.GetComponentInChildren<ParticleSystem>();
             
             childparticle.startSize = 10;
        }
    }

    void OnCollisionEnter(Collision collision)
    {

        if (collision.gameObject.tag.CompareTo("Objective") == 0)
        {
            Destroy(gameObject);
            state.activeCars--;

        }
        if (collision.gameObject.tag.CompareTo("NPCRight") == 0 || collision.gameObject.tag.CompareTo("NPCLeft") == 0)
        {
            Animation anim = gameObject.GetComponent<Animation>();
            anim["CarCrash"].speed = 1.0f;
            anim.Play("CarCrash");

            timer = Time.deltaTime;

            ParticleSystem childparticle = gameObject.GetComponentInChildren<ParticleSystem>();

            childparticle.startSize = 10;
        }
    }


}
