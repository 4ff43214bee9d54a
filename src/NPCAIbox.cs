/*
 * Drives a simpler car along the waypoint graph, blinks its turn lights, crashes, and reports to a
 * spawn zone. Each frame, Update first adjusts the zone's canSpawn count, then loads the map or
 * steers toward the current node, then runs the turn-signal clocks and any crash in progress.
 * OnTriggerEnter starts crashes and handles obstacles and destroy lines. A crash spins the car for
 * half a second before it is destroyed and, for Player cars, scored in RoadState.
 */
using UnityEngine;

public class NPCAIbox : MonoBehaviour
{

    private float turningSpeed = 3f;
    public WaypointPathfinder wpf;
    WaypointNode[] map;
    int currentPos;
    CharacterController charControl;
    public float movingSpeed;
    public RoadState roadState;
    /// <summary>
    /// Each flag lets its zone adjustment happen once: nao_adicionou guards the increment and
    /// nao_retirou the decrement.
    /// </summary>
    private bool nao_adicionou;
    private bool nao_retirou;

    float timer;

    public GameObject YellowLightLeft;
    public GameObject YellowLightRight;

    public float lastRotationY;
    private float YellowLightTimerOn;
    private float YellowLightTimerOff;

    int side;
    public NPCzoneState zone;

    void Start()
    {
        side = 0;
        YellowLightTimerOn = 0;
        YellowLightTimerOff = -0.01f;
        charControl = gameObject.GetComponent<CharacterController>();
        timer = 0;
        YellowLightLeft.SetActive(false);
        YellowLightRight.SetActive(false);
        lastRotationY = transform.rotation.y;
        nao_retirou = true;
        nao_adicionou = true;

    }

    // Update is called once per frame
    void Update()
    {

        // Bounds are axis-aligned boxes. A car that starts inside adds 1 now and subtracts 1 on
        // the first frame it is out; a car that starts outside only subtracts 1.
        if (zone.GetComponent<Collider>().bounds.Intersects(gameObject.GetComponent<Collider>().bounds) && nao_adicionou == true)
        {
            zone.canSpawn++;
            nao_adicionou = false;
        }
        if (!zone.GetComponent<Collider>().bounds.Intersects(gameObject.GetComponent<Collider>().bounds) && nao_retirou == true)
        {
            zone.canSpawn--;
            nao_retirou = false;
        }

        if (map == null)
        {
            map = wpf.Map;
            if (map != null) findInitialPoint();
        }
        else
        {   
            // There is no look-ahead as in NPCAI: the car always faces its current target, level
            // with its own height.
            Vector3 lookDir = new Vector3(map[currentPos].position.x, gameObject.transform.position.y, map[currentPos].position.z);

            Quaternion rotation = Quaternion.LookRotation(lookDir - 
            transform.position);
            transform.rotation = Quaternion.Slerp(transform.rotation, rotation, turningSpeed * Time.deltaTime);

            Vector3 direction =
            (
            map[currentPos].position - transform.position
            ).normalized;
            charControl.SimpleMove(direction * movingSpeed);

            // Within one unit, the car moves on to the first neighbour. At a node with no
            // neighbours it stays.
            if (Vector3.Distance(transform.position,
            map[currentPos].position) < 1)
            {

                WaypointNode[] neighbors = map[currentPos].neighbors.ToArray();

                for (int i = 0; i < map.Length; i++)
                {
                    if (neighbors.Length > 0 && map[i].ID == neighbors[0].ID)
                    {

                        currentPos = i;
                    }
                }


            }
        }
        // Runs after the map load on every frame: the waypoint's yaw in whole degrees, as in NPCAI.
        if (map == null) return;
        lastRotationY = Mathf.Round(Mathf.DeltaAngle(0, map[currentPos].gameObject.transform.eulerAngles.y));
                if (YellowLightTimerOn != 0)
        {
            YellowLightTimerOn += Time.deltaTime;
        }

        if (YellowLightTimerOff != 0)
        {
            YellowLightTimerOff += Time.deltaTime;
        }

        //virar á direita no sentido A
        if (YellowLightTimerOff > 0.5f && lastRotationY > 0 && lastRotationY != 90 && lastRotationY != 180 && lastRotationY != 270 && lastRotationY != 360  && Vector3.Distance(transform.position, map[currentPos].position) < 15)
        {
            // The signal lights are shown and hidden with SetActive instead of particle counts, on
            // the same half-second cycle as NPCAI.
            YellowLightLeft.SetActive(false);
            YellowLightRight.SetActive(true);

            YellowLightTimerOn = 0.01f;
            YellowLightTimerOff = 0;
        }
        if (YellowLightTimerOn > 0.5f)
        {
            YellowLightLeft.SetActive(false);
            YellowLightRight.SetActive(false);

            YellowLightTimerOff = 0.01f;
            YellowLightTimerOn = 0;
        }

        //virar á direita no sentido B
        if (YellowLightTimerOff > 0.5f && lastRotationY > 0 && lastRotationY != 90 && lastRotationY != 180 && lastRotationY != 270 && lastRotationY != 360 && Vector3.Distance(transform.position, map[currentPos].position) < 15)
        {
            YellowLightLeft.SetActive(false);
            YellowLightRight.SetActive(true);

            YellowLightTimerOn = 0.01f;
            YellowLightTimerOff = 0;
        }

        //virar á esquerda no sentido A
        if (YellowLightTimerOff > 0.5f && lastRotationY < 0 && lastRotationY != -90 && lastRotationY != -180 && lastRotationY != -270 && lastRotationY != -360 && Vector3.Distance(transform.position, map[currentPos].position) < 15)
        {
            YellowLightLeft.SetActive(true);
            YellowLightRight.SetActive(false);

            YellowLightTimerOn = 0.01f;
            YellowLightTimerOff = 0;
        }

        //seguir em frente
        if ((lastRotationY == 0 || lastRotationY == -1 || lastRotationY == -90 || lastRotationY == -180 || lastRotationY == -270 || lastRotationY == -360 || lastRotationY == 90 || lastRotationY == 180 || lastRotationY == 270 || lastRotationY == 360) && Vector3.Distance(transform.position, map[currentPos].position) < 15)
        {
            YellowLightLeft.SetActive(false);
            YellowLightRight.SetActive(false);

            YellowLightTimerOff = 0.01f;
            YellowLightTimerOn = 0;
        }


        if (timer != 0)
        {
            timer += Time.deltaTime;

            // Spins about the vertical axis at 180° per second in a direction set by side, so the
            // half-second crash turns the car about 90°.
            transform.Rotate(new Vector3(0, -side, 0), Time.deltaTime * 180, Space.Self);

            if (timer > 0.5f)
            {
                ParticleSystem particleSys = gameObject.GetComponentInChildren<ParticleSystem>();

                particleSys.startSize =  1;
                // The crash counts only while the car is still tagged Player, so a car retagged
                // NPC by ReachFinalGoal is destroyed without scoring. The score drops by 5,
                // floored at 0.
                if (gameObject.tag.CompareTo("Player") == 0 && roadState != null)
                {
                    roadState.activeCars--;
                    roadState.crashedCars++;
                    roadState.currentScore -= 5;

                    if (roadState.currentScore < 0)
                    {
                        roadState.currentScore = 0;
                    }
                }

                Destroy(gameObject);
            }
        }
    }

    /// <summary>
    /// Same nearest-node search as in NPCAI: strict &lt; keeps the first tie, and an empty map
    /// leaves currentPos unchanged.
    /// </summary>
    void findInitialPoint()
    {
        float dist = int.MaxValue;

        for (int k = 0; k < map.Length; k++)
        {
            if (Vector3.Distance(map[k].position, transform.position) < dist)
            {
                dist = Vector3.Distance(map[k].position, transform.position);
                currentPos = k;
            }
        }

    }

    void OnTriggerEnter(Collider other)
    {
        // These are independent ifs, not an else-if chain, so one contact can match a crash branch
        // and also the Obstacle or DestroyLine tests. There is no road check here, so any
        // NPC–Player contact starts a crash.
        if (gameObject.tag.CompareTo("NPC") == 0 && other.gameObject.tag.CompareTo("Player") == 0)
        {
            // side is 1 when this car is ahead in z and right in x, or behind and left. The Player
            // branch reverses the signs, so an NPC and a Player spin opposite ways.
            if (gameObject.transform.position.z > other.transform.position.z)
            {

                if (gameObject.transform.position.x > other.transform.position.x)
                {
                    side = 1;
                }
                else
                {
                    side = -1;
                }
            }
            else
            {
                if (gameObject.transform.position.x > other.transform.position.x)
                {
                    side = -1;
                }
                else
                {
                    side = 1;
                }
            }


            // A nonzero timer starts the crash in Update. The first child particle system stays at
            // size 20 until the crash ends.
            timer = Time.deltaTime;
            ParticleSystem particleSys = gameObject.GetComponentInChildren<ParticleSystem>();

            particleSys.startSize = 20;
        }

        if (gameObject.tag.CompareTo("Player") == 0 && other.gameObject.tag.CompareTo("NPC") == 0)
        {
            if (gameObject.transform.position.z > other.transform.position.z)
            {

                if (gameObject.transform.position.x > other.transform.position.x)
                {
                    side = -1;
                }
                else
                {
                    side = 1;
                }
            }
            else
            {
                if (gameObject.transform.position.x > other.transform.position.x)
                {
                    side = 1;
                }
                else
                {
                    side = -1;
                }
            }

            timer = Time.deltaTime;
            ParticleSystem particleSys = gameObject.GetComponentInChildren<ParticleSystem>();

            particleSys.startSize = 20;
        }

        if (other.gameObject.tag.CompareTo("Obstacle") == 0)
        {
            // Re-snaps to the nearest node.
            findInitialPoint();
        }

        if (other.gameObject.tag.CompareTo("DestroyLine") == 0)
        {
            Destroy(gameObject);
        }


    }

    /// <summary>
    /// Leaves the active count and retags the car NPC, so a later crash is not scored.
    /// </summary>
    public void ReachFinalGoal()
    {
        roadState.activeCars--;
        gameObject.tag = "NPC";
    }
}
