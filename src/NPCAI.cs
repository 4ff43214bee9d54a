/*
 * Drives one car along a waypoint graph, blinks its turn signals, and handles queues, stops at
 * lights and crashes with other cars. While not in the tutorial, Update waits for the pathfinder's
 * map and snaps to the nearest node with findInitialPoint. After that it steers toward the current
 * node each frame and steps to that node's first neighbour on arrival. The trigger callbacks
 * change movingSpeed, temporaryMovingSpeed, restartCourse and timer, which Update then reads to
 * resume driving or to play out a crash and destroy the car. RoadState holds the shared tutorial
 * flag, car counts and score that this class reads and updates.
 */
using UnityEngine;
using System;

public class NPCAI : MonoBehaviour {

    /// <summary>
    /// Scratch copies of this car's position and of the current and next waypoints, refilled every
    /// moving frame for the look-ahead distance test in Update.
    /// </summary>
    private float positionX;
    private float positionY;
    private float positionZ;

    private float positionXmap1;
    private float positionYmap1;
    private float positionZmap1;

    private float positionXmap2;
    private float positionYmap2;
    private float positionZmap2;

    /// <summary>
    /// Set to 1 to 7 from the object's name in Start and used to pick the crash sound. It stays 0
    /// when the name has none of those digits, and then no sound plays.
    /// </summary>
    private int car_number;

    private SoundState soundState;
    /// <summary>
    /// Set once the crash sound has been handled, so the sound is not repeated on later frames of
    /// the half-second crash.
    /// </summary>
    private bool playedCarCrash;

    private float turningSpeed = 3f;
    public WaypointPathfinder wpf;
    WaypointNode[] map;
    /// <summary>
    /// currentPos is the index in map of the node being driven to. currentPosNext is the index of
    /// that node's first neighbour, found anew each moving frame.
    /// </summary>
    int currentPos;
    int currentPosNext;
    CharacterController charControl;
    public float movingSpeed;
    public RoadState roadState;

    /// <summary>
    /// Crash clock: 0 means no crash. OnTriggerEnter starts it at Time.deltaTime, and Update adds
    /// frame time until it passes 0.5 s and the car is destroyed.
    /// </summary>
    float timer;

    public GameObject YellowLightLeft;
    public GameObject YellowLightRight;
    public GameObject YellowLightLeft2;
    public GameObject YellowLightRight2;

    public GameObject scoreLabel;

    /// <summary>
    /// Holds the current node's yaw in whole degrees once the map is loaded. Until then it is the
    /// rotation quaternion's y component taken in Start.
    /// </summary>
    public float lastRotationY;
    /// <summary>
    /// Turn-signal clocks, where 0 means stopped and any other value grows with frame time. When
    /// Off passes 0.5 s, a turn lights the signals and starts On. When On passes 0.5 s, the signals
    /// go dark and Off restarts, which gives half-second blinks.
    /// </summary>
    private float YellowLightTimerOn;
    private float YellowLightTimerOff;


    int side;

    public Material[] materials;

    /// <summary>
    /// Speed to resume at after a stop. A stopped car ahead on the same road can lower it, and
    /// entering a light resets it to defaultMovingSpeed.
    /// </summary>
    public float temporaryMovingSpeed;

    private float defaultMovingSpeed;

    private bool inCrossroadAndStop;

    /// <summary>
    /// Resume clock: 0 means idle. OnTriggerExit starts it, and Update restores movingSpeed from
    /// temporaryMovingSpeed once it passes 0.5 s.
    /// </summary>
    private float restartCourse;

    private Vector3 prevPosition;

    /// <summary>
    /// Height lost since the previous frame: previous y minus current y, so it is positive while
    /// the car descends.
    /// </summary>
    public float angle;

    private float posTimer;

    public string waypointTag;
    

	// Use this for initialization
    void Start () {
        soundState = GameObject.Find("/Scripts/SoundState").GetComponent<SoundState>();
        posTimer = 0;
        playedCarCrash = false;
        side = 0;
        YellowLightTimerOn = 0;
        // Starts just below zero rather than at 0, so the Off clock is already running and the
        // first blink can begin about 0.51 s in.
        YellowLightTimerOff = -0.01f;
        charControl = gameObject.GetComponent<CharacterController>();
        timer = 0;
        // maxParticles 0 keeps the signal emitters dark. A turn later raises the lit side's pair
        // to 4.
        YellowLightLeft.GetComponent<ParticleSystem>().maxParticles = 0;
        YellowLightRight.GetComponent<ParticleSystem>().maxParticles = 0;
        YellowLightLeft2.GetComponent<ParticleSystem>().maxParticles = 0;
        YellowLightRight2.GetComponent<ParticleSystem>().maxParticles = 0;
        if (scoreLabel != null) {
            scoreLabel.SetActive(false);
        }
        lastRotationY = transform.rotation.y;
        prevPosition= gameObject.transform.position;

        // Both take the inspector value. temporaryMovingSpeed is the resume speed that queues may
        // lower, and defaultMovingSpeed is what a light restores it to.
        temporaryMovingSpeed = movingSpeed;
        defaultMovingSpeed = movingSpeed;
        inCrossroadAndStop = false;
        restartCourse = 0;

        // Each later test overrides an earlier one, so the highest digit from 1 to 7 in the name
        // wins; a name containing both 2 and 5 gives 5.
        if(gameObject.name.Contains("1"))
        {
            car_number = 1;
        }
        if (gameObject.name.Contains("2"))
        {
            car_number = 2;
        }
        if (gameObject.name.Contains("3"))
        {
            car_number = 3;
        }
        if (gameObject.name.Contains("4"))
        {
            car_number = 4;
        }
        if (gameObject.name.Contains("5"))
        {
            car_number = 5;
        }
        if (gameObject.name.Contains("6"))
        {
            car_number = 6;
        }
        if (gameObject.name.Contains("7"))
        {
            car_number = 7;
        }
    }

    // Update is called once per frame
    void Update() {

        // Counts only after OnTriggerExit has started it with one frame's time, so about half a
        // second passes before the stopped car drives again.
        if(restartCourse != 0)
        {
            restartCourse += Time.deltaTime;
            if (restartCourse > 0.5f)
            {
                movingSpeed =temporaryMovingSpeed;
                restartCourse = 0;
            }
        }

        posTimer += Time.deltaTime;


        angle = prevPosition.y - gameObject.transform.position.y;
        prevPosition = gameObject.transform.position;

        // Keeps polling until the pathfinder has a map, except during the tutorial. The frame the
        // map arrives is spent on findInitialPoint, with no movement.
        if (map == null && !roadState.inTutorial)
        {
            map = wpf.Map;
            if (map != null) findInitialPoint();
        }
        else if (!inCrossroadAndStop && movingSpeed > 0 && !roadState.inTutorial)
        {
            positionX = gameObject.transform.position.x;
            positionY = gameObject.transform.position.y;
            positionZ = gameObject.transform.position.z;

            positionXmap1 = map[currentPos].position.x;
            positionYmap1 = map[currentPos].position.y;
            positionZmap1 = map[currentPos].position.z;

            // Picks the index of the first neighbour of the current target, if it has one.
            WaypointNode[] targetNeighbors = map[currentPos].neighbors.ToArray();

            // Linear scan by ID. If several nodes share the ID, the last one wins; if none
            // matches, currentPosNext keeps the 0 set at the end of the previous frame.
            for (int i = 0; i < map.Length; i++)
            {
                if (targetNeighbors.Length > 0 && map[i].ID == targetNeighbors[0].ID)
                {
                    currentPosNext = i;
                }
            }

            Vector3 lookDir;

            if (targetNeighbors.Length > 0)
            {
                positionXmap2 = map[currentPosNext].position.x;
                positionYmap2 = map[currentPosNext].position.y;
                positionZmap2 = map[currentPosNext].position.z;

                // Looks ahead once the car is closer to the next node than the current target is.
                // Example: with target (0,0,0) and next (10,0,0), a car at (5,0,-1) is about 5.1
                // from next, under 10, so it faces next; at (0,0,-5) it is about 11.2 away and
                // still faces the target.
                if (Mathf.Sqrt((positionX - positionXmap2) * (positionX - positionXmap2) + (positionY - positionYmap2) * (positionY - positionYmap2) + (positionZ - positionZmap2) * (positionZ - positionZmap2)) < Mathf.Sqrt((positionXmap1 - positionXmap2) * (positionXmap1 - positionXmap2) + (positionYmap1 - positionYmap2) * (positionYmap1 - positionYmap2) + (positionZmap1 - positionZmap2) * (positionZmap1 - positionZmap2)))
                {
                    // The height is taken from the car itself, so the look direction is level and
                    // the car turns only about the vertical axis.
                    lookDir = new Vector3(map[currentPosNext].position.x, gameObject.transform.position.y, map[currentPosNext].position.z);
                }
                else
                {
                    lookDir = new Vector3(map[currentPos].position.x, gameObject.transform.position.y, map[currentPos].position.z);
                }
            }
            else
            {
                lookDir = new Vector3(map[currentPos].position.x, gameObject.transform.position.y, map[currentPos].position.z);
            }

            Quaternion rotation = Quaternion.LookRotation(lookDir - 
            transform.position);
            // Each frame turns the car by turningSpeed × deltaTime of the remaining angle, about 3
            // × 0.016 ≈ 5% at 60 fps, so turns ease out.
            transform.rotation = Quaternion.Slerp(transform.rotation, rotation, turningSpeed * Time.deltaTime);

            Vector3 direction =
            (
            map[currentPos].position - transform.position
            ).normalized;
            // SimpleMove ignores the y component and applies gravity itself. Movement heads for
            // the target node, not the look-ahead node.
            charControl.SimpleMove(direction * movingSpeed);

            // Within one unit, the target counts as reached.
            if (Vector3.Distance(transform.position,
            map[currentPos].position) < 1)
            {
                // Only the first neighbour is ever followed, so routes are linear. At a node with no
                // neighbours the car stays.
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



        // What follows needs the map, which is not read during the tutorial.
        if (map == null) return;
        if (map[currentPos] != null)
        {
            // The waypoint's yaw in whole degrees from −180 to 180. A multiple of 90 means
            // straight on; any other positive value is a right turn, a negative one a left turn.
            lastRotationY = Mathf.Round(Mathf.DeltaAngle(0, map[currentPos].gameObject.transform.eulerAngles.y));
        }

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
            // Reached only for a positive yaw that is not a multiple of 90, within 15 units of the
            // target, after 0.5 s dark; a yaw of 45, for example, lights the right-hand pair. The
            // On clock then starts and the Off clock stops.
            YellowLightLeft.GetComponent<ParticleSystem>().maxParticles = 0;
            YellowLightRight.GetComponent<ParticleSystem>().maxParticles = 4;
            YellowLightLeft2.GetComponent<ParticleSystem>().maxParticles = 0;
            YellowLightRight2.GetComponent<ParticleSystem>().maxParticles = 4;

            YellowLightTimerOn = 0.01f;
            YellowLightTimerOff = 0;
        }
        // After 0.5 s lit, all four signals go dark and the Off clock restarts, so the signals
        // keep blinking in half-second phases while the turn conditions hold.
        if (YellowLightTimerOn > 0.5f)
        {
            YellowLightLeft.GetComponent<ParticleSystem>().maxParticles = 0;
            YellowLightRight.GetComponent<ParticleSystem>().maxParticles = 0;
            YellowLightLeft2.GetComponent<ParticleSystem>().maxParticles = 0;
            YellowLightRight2.GetComponent<ParticleSystem>().maxParticles = 0;

            YellowLightTimerOff = 0.01f;
            YellowLightTimerOn = 0;
        }

        //virar á direita no sentido B
        if (YellowLightTimerOff > 0.5f && lastRotationY > 0 && lastRotationY != 90 && lastRotationY != 180 && lastRotationY != 270 && lastRotationY != 360 && Vector3.Distance(transform.position, map[currentPos].position) < 15)
        {
            YellowLightLeft.GetComponent<ParticleSystem>().maxParticles = 0;
            YellowLightRight.GetComponent<ParticleSystem>().maxParticles = 4;
            YellowLightLeft2.GetComponent<ParticleSystem>().maxParticles = 0;
            YellowLightRight2.GetComponent<ParticleSystem>().maxParticles = 4;

            YellowLightTimerOn = 0.01f;
            YellowLightTimerOff = 0;
        }

        //virar á esquerda no sentido A
        if (YellowLightTimerOff > 0.5f && lastRotationY < 0 && lastRotationY != -90 && lastRotationY != -180 && lastRotationY != -270 && lastRotationY != -360 && Vector3.Distance(transform.position, map[currentPos].position) < 15)
        {
            // Mirror of the right turn for a negative yaw that is not a multiple of 90, such as
            // −45.
            YellowLightLeft.GetComponent<ParticleSystem>().maxParticles = 4;
            YellowLightRight.GetComponent<ParticleSystem>().maxParticles = 0;
            YellowLightLeft2.GetComponent<ParticleSystem>().maxParticles = 4;
            YellowLightRight2.GetComponent<ParticleSystem>().maxParticles = 0;

            YellowLightTimerOn = 0.01f;
            YellowLightTimerOff = 0;
        }

        //seguir em frente
        if ((lastRotationY == 0 || lastRotationY == -1 || lastRotationY == -90 || lastRotationY == -180 || lastRotationY == -270 || lastRotationY == -360 || lastRotationY == 90 || lastRotationY == 180 || lastRotationY == 270 || lastRotationY == 360) && Vector3.Distance(transform.position, map[currentPos].position) < 15)
        {
            // A yaw of 0, −1 or a multiple of 90 near the target counts as straight. The signals
            // go off and the Off clock restarts on every such frame, so no blink can begin while
            // this holds.
            YellowLightLeft.GetComponent<ParticleSystem>().maxParticles = 0;
            YellowLightRight.GetComponent<ParticleSystem>().maxParticles = 0;
            YellowLightLeft2.GetComponent<ParticleSystem>().maxParticles = 0;
            YellowLightRight2.GetComponent<ParticleSystem>().maxParticles = 0;
            YellowLightTimerOff = 0.01f;
            YellowLightTimerOn = 0;
        }

        

        // Crash sequence, started by OnTriggerEnter, which runs each frame until the car is
        // destroyed.
        if (timer != 0)
        {
            if (!playedCarCrash)
            {
                // Seven car numbers share four sounds: 5, 6 and 7 reuse the sounds of 3, 2 and 1.
                if (car_number == 1)
                {
                    soundState.Crash1Sound();
                } else if (car_number == 2)
                {
                    soundState.Crash2Sound();
                } else if (car_number == 3)
                {
                    soundState.Crash3Sound();
                } else if (car_number == 4)
                {
                    soundState.Crash4Sound();
                } else if (car_number == 5)
                {
                    soundState.Crash3Sound();
                } else if (car_number == 6)
                {
                    soundState.Crash2Sound();
                } else if (car_number == 7)
                {
                    soundState.Crash1Sound();
                }
                // Set even when car_number is 0 and nothing played.
                playedCarCrash = true;
            }


            timer += Time.deltaTime;
            // The clock starts at one frame's time and has just grown, so a Player car is retagged
            // Crashed almost at once. This tag lets the scoring below count it and keeps it out of
            // later Player trigger branches.
            if (timer > 0.001f && gameObject.tag.CompareTo("Player") == 0)
            {
                gameObject.tag = "Crashed";
            }


            if (timer > 0.5f)
            {
                // Shrinks the particles of the child named Part1 from the crash size of 20 back to
                // 1.
                foreach (Transform child in transform)
                {
                    if(child.name.CompareTo("Part1") == 0)
                    {
                        var particleSys = child.GetComponent<ParticleSystem>();
                        particleSys.startSize = 1;
                    }
                }

                // Only cars tagged Crashed are counted: one fewer active, one more crashed, and 5
                // points off with the score floored at 0, so 3 becomes 0, not −2. NPC-tagged cars
                // are destroyed without scoring.
                if(gameObject.tag.CompareTo("Crashed") == 0 && roadState != null) {
                    roadState.activeCars--;
                    roadState.crashedCars++;
                    roadState.currentScore -= 5;

                    if (roadState.currentScore < 0)
                    {
                        roadState.currentScore = 0;
                    }
                }
                // Destroy takes effect after this frame, so the rest of Update still runs once
                // more.
                Destroy(gameObject);
            }
        }

        RaycastHit hit;

        // Casts straight down from the car to find the surface under it.
        if (Physics.Raycast(transform.position, new Vector3(0, -1, 0), out hit))
        {



            if (hit.collider.gameObject.name.Contains("Road"))
            {
                // Compares raw quaternion x components. When they differ, the car's x is set to
                // the negated road value, keeping its own y, z and w. The Rigidbody is removed
                // only over a road whose x component is 0.
                if (hit.collider.gameObject.transform.rotation.x != gameObject.transform.rotation.x)
                {
                    if (gameObject.GetComponent<Rigidbody>() != null)
                    {
                        if (hit.collider.gameObject.transform.rotation.x == 0)
                        {
                            Destroy(gameObject.GetComponent<Rigidbody>());
                        }
                        
                    }
                    gameObject.transform.rotation = new Quaternion(-hit.collider.gameObject.transform.rotation.x, gameObject.transform.rotation.y, gameObject.transform.rotation.z, gameObject.transform.rotation.w);
                }
            }


        }

        // Reset each frame, so a first neighbour whose ID is not in map falls back to index 0 on
        // the next frame.
        currentPosNext = 0; 
    }

    /// <summary>
    /// Picks the node nearest the car. Strict &lt; keeps the first of equal distances, and an empty
    /// map leaves currentPos as it was. It runs when the map loads and after the car hits an
    /// Obstacle.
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

    /// <summary>
    /// Tag pairs are tested in an else-if chain, so one contact causes at most one reaction. The
    /// car-versus-car branches need the other collider to carry an NPCAI with a loaded map.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {

        if (gameObject.tag.CompareTo("Player") == 0 && other.gameObject.tag.CompareTo("Player") == 0)
        {
            NPCAI otherCar = other.gameObject.GetComponent<NPCAI>();

            // Two cars count as on the same road when the parents of their current targets share a
            // tag. Behind a stopped car on the same road, this car stops too and takes the slower
            // resume speed, so a queue restarts no faster than its front car.
            if (otherCar.movingSpeed == 0 && map != null && map[currentPos].transform.parent.tag == otherCar.map[otherCar.currentPos].transform.parent.tag)
            {
                movingSpeed = 0;
                if(temporaryMovingSpeed > otherCar.temporaryMovingSpeed)
                {
                    temporaryMovingSpeed = otherCar.temporaryMovingSpeed;
                }
            }
            else if (map != null && map[currentPos].transform.parent.tag != otherCar.map[otherCar.currentPos].transform.parent.tag)
            {

                // Cars on different roads crash. side is 1 when this car is ahead in z and right
                // in x, or behind in z and left in x, and −1 otherwise.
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
                // Any nonzero value starts the crash clock in Update.
                timer = Time.deltaTime;

                foreach (Transform child in transform)
                {
                    if (child.name.CompareTo("Part1") == 0)
                    {
                        var particleSys = child.GetComponent<ParticleSystem>();

                        particleSys.startSize = 20;
                    }
                }

                // The car keeps rolling slowly during the crash; a resume speed of 16, for
                // example, gives 4.
                movingSpeed = Mathf.Sqrt(temporaryMovingSpeed);

                YellowLightLeft.GetComponent<ParticleSystem>().maxParticles = 0;
                YellowLightRight.GetComponent<ParticleSystem>().maxParticles = 0;
                YellowLightLeft2.GetComponent<ParticleSystem>().maxParticles = 0;
                YellowLightRight2.GetComponent<ParticleSystem>().maxParticles = 0;

                if (scoreLabel != null)
                {
                    scoreLabel.SetActive(true);
                    // Needs at least two entries in materials; the label shows the crash material
                    // at index 1.
                    scoreLabel.GetComponent<Renderer>().material = materials[1];
                }
            }
        }

        else if (gameObject.tag.CompareTo("NPC") == 0 && other.gameObject.tag.CompareTo("Player") == 0)
        {
            // An NPC hit by a Player on another road gets the same crash, without the score label.
            NPCAI otherCar = other.gameObject.GetComponent<NPCAI>();
            if (map != null && map[currentPos].transform.parent.tag != otherCar.map[otherCar.currentPos].transform.parent.tag)
            {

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


                timer = Time.deltaTime;

                foreach (Transform child in transform)
                {
                    if (child.name.CompareTo("Part1") == 0)
                    {
                        var particleSys = child.GetComponent<ParticleSystem>();

                        particleSys.startSize = 20;
                    }
                }

                movingSpeed = Mathf.Sqrt(temporaryMovingSpeed);

                YellowLightLeft.GetComponent<ParticleSystem>().maxParticles = 0;
                YellowLightRight.GetComponent<ParticleSystem>().maxParticles = 0;
                YellowLightLeft2.GetComponent<ParticleSystem>().maxParticles = 0;
                YellowLightRight2.GetComponent<ParticleSystem>().maxParticles = 0;
            }
        }

        else if (gameObject.tag.CompareTo("Player") == 0 && other.gameObject.tag.CompareTo("NPC") == 0)
        {
            // A Player hit by an NPC on another road crashes with the label. The side signs are
            // reversed from the other branches, so an NPC and a Player in one contact get opposite
            // values.
            NPCAI otherCar = other.gameObject.GetComponent<NPCAI>();
            if (map != null && map[currentPos].transform.parent.tag != otherCar.map[otherCar.currentPos].transform.parent.tag)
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

                foreach (Transform child in transform)
                {
                    if (child.name.CompareTo("Part1") == 0)
                    {
                        var particleSys = child.GetComponent<ParticleSystem>();

                        particleSys.startSize = 20;
                    }
                }

                movingSpeed = Mathf.Sqrt(temporaryMovingSpeed);

                YellowLightLeft.GetComponent<ParticleSystem>().maxParticles = 0;
                YellowLightRight.GetComponent<ParticleSystem>().maxParticles = 0;
                YellowLightLeft2.GetComponent<ParticleSystem>().maxParticles = 0;
                YellowLightRight2.GetComponent<ParticleSystem>().maxParticles = 0;

                if (scoreLabel != null)
                {
                    scoreLabel.SetActive(true);
                    scoreLabel.GetComponent<Renderer>().material = materials[1];
                }
            }
        }

        else if (gameObject.tag.CompareTo("NPC") == 0 && other.gameObject.tag.CompareTo("NPC") == 0 )
        {
            // An NPC behind a stopped NPC stops as well. Unlike Player pairs, there is no
            // same-road test and the resume speed is not lowered.
            NPCAI otherCar = other.gameObject.GetComponent<NPCAI>();

            if(otherCar.movingSpeed == 0)
            {
                print("entrei");
                print("Other: " + otherCar.movingSpeed);
                print("Mine: " + movingSpeed);
                movingSpeed = 0;
            }
        }

        else if (other.gameObject.tag.CompareTo("Obstacle") == 0)
        {
            // Re-targets the nearest node, which may differ from the node the car was driving to.
            findInitialPoint();
        }

        else if (other.gameObject.tag.CompareTo("DestroyLine") == 0)
        {
            // Cars past a DestroyLine are removed without touching the RoadState counts.
            Destroy(gameObject);
        }

        else if (gameObject.tag.CompareTo("Player") == 0 && other.gameObject.tag.CompareTo("Light") == 0)
        {
            // A Player at a light stops and has its resume speed reset to the default, undoing any
            // lowering from a queue. Leaving the light restarts it.
            movingSpeed = 0;
            temporaryMovingSpeed = defaultMovingSpeed;
        }

    }

    
    /// <summary>
    /// Leaving another car of the same tag starts the 0.5 s resume delay only if that car is
    /// moving, so this car stays stopped behind one that is still stopped. A Player leaving a light
    /// resumes at once.
    /// </summary>
    void OnTriggerExit(Collider other) {
        if ((gameObject.tag.CompareTo("NPC") == 0 && other.gameObject.tag.CompareTo("NPC") == 0) || (gameObject.tag.CompareTo("Player") == 0 && other.gameObject.tag.CompareTo("Player") == 0) ) {
            NPCAI otherCar = other.gameObject.GetComponent<NPCAI>();

            if (otherCar.movingSpeed != 0)
            {
                restartCourse = Time.deltaTime;
            }
        }
        else if (gameObject.tag.CompareTo("Player") == 0 && other.gameObject.tag.CompareTo("Light") == 0) {
            movingSpeed = temporaryMovingSpeed;
        }
    }
    /// <summary>
    /// Takes a car that reached its goal out of the active count and retags it NPC. A later crash
    /// then never becomes Crashed and is not scored.
    /// </summary>
    public void ReachFinalGoal()
    {
        roadState.activeCars--;
        gameObject.tag = "NPC";
    }


}
