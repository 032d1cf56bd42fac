/*
 * Drives the neighbor chaser as a mode state machine. IDLE walks between random patrol points,
 * FOLLOW chases the player with the NavMeshAgent, and FALL or STUCK hold it after a heavy thrown
 * hit or a trap. Each Update checks traps, runs Move and Follow, refreshes distances, and then
 * decides chase start, the close catch, the retreat near home, and the cupboard and bed catches.
 * Movement is changed by writing speed, which Update copies to the agent, and delayed steps are
 * scheduled with Invoke by method name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

public class WinstonNeighbor : MonoBehaviour
{
    Animator anim;
    UnityEngine.AI.NavMeshAgent navMesh;
    public modes neighborMOD;
    GroundCheckerRay checkerRay;
    /// <summary>
    /// Number of catches, loaded from and saved to PlayerPrefs under the key neighborCaughtTimer;
    /// it starts at 0 when the key is absent.
    /// </summary>
    int neighborCaughtTimer;
    public Transform[] patrolPoint;
    public GameObject player;
    public GameObject homePoint;
    /// <summary>
    /// Index into patrolPoint of the current patrol target.
    /// </summary>
    int randIndex;

    Cupboard[] cupboards;
    Bed[] beds;

    /// <summary>
    /// Wanted agent speed; Update copies it to navMesh.speed each frame unless stucked.
    /// </summary>
    public float speed;
    [HideInInspector]
    public bool CupboardCatch;

    const float RUN_SPEED = 7f;
    const float WALK_SPEED = 2f;
    const float STOP = 0f;
    float playerDistance;
    float playerHomeDistance;
    /// <summary>
    /// Seconds Follow has counted with the player over 30 units away; it is cleared only when it
    /// passes 7.
    /// </summary>
    float timer;
    /// <summary>
    /// True while no NewPatrol coroutine is pending, so arriving at a point starts just one.
    /// </summary>
    bool callNewPatrol;
    /// <summary>
    /// Set while recovering from a thrown hit; it blocks chase start and keeps Follow from
    /// switching to RUN_SPEED.
    /// </summary>
    bool hitted;
    bool playeratHome;
    bool stoppedFollow;
    bool bedCatch;
    /// <summary>
    /// Set on a catch, during a cupboard catch, and for four seconds after Init; it blocks chase
    /// start and the close catch.
    /// </summary>
    public bool cathed;
    public bool bedCathed;
    public bool endGame;
    bool gameRestart;
    bool catchAnim;
    /// <summary>
    /// True when chase sounds may start; Follow clears it on starting them, and Move sets it back
    /// while stopping the loop.
    /// </summary>
    bool neighborSounds;
    public bool onGround;
    GameManager manager;
    /// <summary>
    /// Latch for a trap hold: while true, Update keeps the agent still and returns early.
    /// </summary>
    bool stucked;

    Neighbor neighbor;

    public enum modes
    {
        IDLE,
        FALL,
        FOLLOW,
        STUCK
    }

    Trap[] traps;

    public Transform winstonHead;

    void Start()
    {
        neighbor = FindObjectOfType<Neighbor>();
        traps = FindObjectsOfType<Trap>();
        neighborCaughtTimer = PlayerPrefs.GetInt("neighborCaughtTimer");
        checkerRay = FindObjectOfType<GroundCheckerRay>();
        onGround = true;
        gameRestart = true;
        manager = FindObjectOfType<GameManager>();
        catchAnim = true;
        neighborSounds = true;
        bedCathed = false;
        cupboards = FindObjectsOfType<Cupboard>();
        beds = FindObjectsOfType<Bed>();
        bedCatch = cathed = endGame = CupboardCatch = false;
        timer = 0;
        randIndex = Random.Range(0, patrolPoint.Length);
        anim = GetComponent<Animator>();
        navMesh = GetComponent<UnityEngine.AI.NavMeshAgent>();
        // The agent first gets the Inspector speed, then speed becomes WALK_SPEED, which the first
        // Update copies over.
        navMesh.speed = speed;
        speed = WALK_SPEED;
        callNewPatrol = true;
        hitted = false;
        playeratHome = false;
        stoppedFollow = false;
        neighborMOD = modes.IDLE;
        // Half a second later GetNavMesh fetches the agent and traps again and re-enables chase
        // sounds.
        Invoke("GetNavMesh", .5f);
        stucked = false;
    }
    /// <summary>
    /// Resets for a new round like Start, but with catchAnim false and cathed true, so no chase or
    /// catch begins until CatchOpener runs four seconds later. It keeps neighborCaughtTimer,
    /// onGround, manager and checkerRay.
    /// </summary>
    public void Init()
    {
        bedCathed = false;
        cupboards = FindObjectsOfType<Cupboard>();
        beds = FindObjectsOfType<Bed>();
        bedCatch = endGame = CupboardCatch = false;
        timer = 0;
        randIndex = Random.Range(0, patrolPoint.Length);
        anim = GetComponent<Animator>();
        navMesh = GetComponent<UnityEngine.AI.NavMeshAgent>();
        navMesh.speed = speed;
        speed = WALK_SPEED;
        callNewPatrol = true;
        hitted = false;
        playeratHome = false;
        stoppedFollow = false;
        neighborMOD = modes.IDLE;
        Invoke("GetNavMesh", .5f);
        catchAnim = false;
        cathed = true;
        Invoke("CatchOpener", 4);
        stucked = false;
    }



    /// <summary>
    /// Invoke finds this and the other delayed methods by name, so renaming one breaks its delay
    /// without a compile error.
    /// </summary>
    void CatchOpener()
    {
        catchAnim = true;
        gameRestart = true;
        cathed = false;
    }
    void GetNavMesh()
    {
        navMesh = GetComponent<UnityEngine.AI.NavMeshAgent>();
        traps = FindObjectsOfType<Trap>();
        neighborSounds = true;
    }
    void Update()
    {
        ///////TRAP CONTROL//////////
        foreach (var trap in traps)
        {
            // A trap fires within 1 unit only while it is working and has not yet caught the
            // neighbor; both flags are flipped, so it does not fire again while they stay set.
            if (trap.neighborTrapDistance < 1)
            {
                if (!trap.neighborStuck)
                {
                    if (trap.work)
                    {
                        anim.SetTrigger("hit");
                        neighborMOD = modes.STUCK;
                        print("TRAPPED NEIGHBOR");
                        trap.neighborStuck = true;
                        trap.work = false;
                    }
                }
            }
        }
        //////////////////////////////

        /////////STUCK CONTROLL/////////
        if (stucked == true)
        {
            // The mode is forced to IDLE on each held frame, so patrol resumes once OpenStucked
            // clears the latch.
            speed = STOP;
            navMesh.speed = STOP;
            anim.SetTrigger("idle");
            neighborMOD = modes.IDLE;
            return;
        }
        //////////////////////////////

        navMesh.speed = speed;
        // The animator receives 0, 2 or 7 from the speed constants.
        anim.SetFloat("speed", navMesh.speed);

        // Move and Follow see last frame's playerDistance, and the cupboard and bed blocks below
        // can override the destination they set this frame.
        Move();
        Follow();

        playerDistance = Vector3.Distance(player.transform.position, transform.position); 
        playerHomeDistance = Vector3.Distance(homePoint.transform.position, player.transform.position);

        // Starts a chase within 10 units unless a hit is being recovered from, a trap has just
        // closed, the player is near home or in a cupboard, or the player is caught or the game
        // has ended.
        if (playerDistance < 10 && neighborMOD != modes.STUCK && !hitted && !playeratHome && !player.GetComponent<FpsRaycast>().playerInside && !cathed && !endGame)
        {
            neighborMOD = modes.FOLLOW;
        }
        // Close catch under 2.7 units while chasing, unless the player hides in a cupboard or bed;
        // endGame stops Follow, and endGameAnim runs 0.1 s later.
        if(playerDistance<2.7f && neighborMOD == modes.FOLLOW && !cathed && !player.GetComponent<FpsRaycast>().playerInside && !player.GetComponent<FpsRaycast>().playerBedHide)
        {
            speed = STOP;
            cathed = true;
            endGame = true;
            Invoke("endGameAnim", .1f);
        }
        
        // Chasing within 23 units of homePoint stops the neighbor, and STOPFOLLOW returns it to
        // patrol 2 s later. On the next frame the else branch clears both flags, so if the player
        // is still within 10 a new chase can start.
        if (playerHomeDistance < 23 && !stoppedFollow && !playeratHome && neighborMOD == modes.FOLLOW)
        {
            playeratHome = true;
            neighborMOD = modes.IDLE;
            speed = STOP;
            Invoke("STOPFOLLOW", 2);
        }
        else if (stoppedFollow == true)
            stoppedFollow = playeratHome = false;

        ///////CUPBOARD CONTROL///////
        if(neighborMOD == modes.FOLLOW && player.GetComponent<FpsRaycast>().playerInside && playerDistance > 10)
        {
            // Hidden in a cupboard more than 10 units away: the chase is dropped and patrol
            // resumes at walking speed.
            neighborMOD = modes.IDLE;
            speed = WALK_SPEED;
        }
        
        else if(neighborMOD == modes.FOLLOW && player.GetComponent<FpsRaycast>().playerInside && playerDistance < 9 && neighbor.neighborMOD != Neighbor.modes.FOLLOW && playerDistance<4 )
        {
            // Reached only under 4 units, which makes the 9-unit test redundant, and only while
            // the other Neighbor is not chasing; between 4 and 10 units the chase goes on. If
            // several cupboards are safe, the last one's wait point wins.
            cathed = true;
            speed = WALK_SPEED;
            foreach(var cupboard in cupboards)
            {
                if (cupboard.safe)
                {
                    Vector3 lookPos = new Vector3(player.transform.position.x, transform.position.y, player.transform.position.z);
                    transform.LookAt(lookPos);
                    print("BEN DOĞRU NOKTAYA YÜRÜYORUM");
                    navMesh.destination = cupboard.neighborWaitPoint.position;
                }
            }
            CupboardCatch = true;
        }
        ////////////////////////////////

        if (neighborMOD == modes.FOLLOW && player.GetComponent<FpsRaycast>().playerBedHide && playerDistance > 11)
        {
            // Bed hiding beyond 11 units drops the chase; between 9 and 11 units nothing changes.
            neighborMOD = modes.IDLE;
            speed = WALK_SPEED;
        }

        else if (neighborMOD == modes.FOLLOW && player.GetComponent<FpsRaycast>().playerBedHide && playerDistance < 9)
        {
            // Runs every frame while the condition holds; the bed flagged hide supplies the wait
            // position and a fixed rotation, and bedCatch limits CatchAnim2 to one scheduling
            // until Init.
            Invoke("cathedOpener",5f);
            speed = WALK_SPEED;
            foreach(var bed in beds)
            {
                if (bed.hide)
                {
                    bedCathed = true;
                    navMesh.destination = bed.neighborWaitPos.position;
                    Vector3 eRot = new Vector3(6.6f, -91.05f, -8.83f);
                    transform.rotation = Quaternion.Euler(eRot);
                }
            }
            if (!bedCatch)
            {
                Invoke("CatchAnim2",3.54f);
                bedCatch = true;
            }
        }

        // Latches a trap hit in the same frame: NOSTUCK follows 3 s later and OpenStucked 2 s
        // after that, so the hold lasts about 5 s.
        if (neighborMOD == modes.STUCK && stucked == false)
        {
            stucked = true;
            speed = STOP;
            Invoke("NOSTUCK", 3f);
        }
    }

    /// <summary>
    /// Sets IDLE and WALK_SPEED, but the stuck block keeps speed at zero until OpenStucked runs.
    /// </summary>
    void NOSTUCK()
    {
        neighborMOD = modes.IDLE;
        Invoke("OpenStucked", 2f);
        speed = WALK_SPEED;
    }
    void OpenStucked()
    {
        stucked = false;
        speed = WALK_SPEED;
    }

    void cathedOpener()
    {

    }
    void Follow()
    {

        #region NeighborFollow
        if (neighborMOD == modes.FOLLOW && endGame == false)
        {
            
            // When checkerRay's last hit is tagged floor, the player is tracked only while
            // grounded, so the previous target is kept mid-jump.
            if(checkerRay.hit.collider.tag == "floor")
            {
                if (player.GetComponent<CharacterController>().isGrounded)
                {
                    navMesh.destination = player.transform.position;
                }
            }
            else
            {
                navMesh.destination = player.transform.position;
            }
            if(hitted == false)
            {
                speed = RUN_SPEED;
            }

            // Chase audio starts once per chase.
            if (neighborSounds)
            {
                StartCoroutine(NeighborChaseSounds());
                StartCoroutine(NeighborSounds());
                neighborSounds = false;
            }

            
            // Example: with the player beyond 30 units for 7 s in total, the chase drops to IDLE;
            // closer stretches pause the count without clearing it.
            if(playerDistance > 30)
            {
                timer += Time.deltaTime;
                if (timer > 7)
                {
                    neighborMOD = modes.IDLE;
                    timer = 0;
                }
            }
        }
        #endregion
    }
    
    IEnumerator NeighborSounds()
    {
        AudioManager.Instance.PlaySound(AudioManager.Instance.neighborBreath);
        yield return new WaitForSeconds(1f);
    }

    /// <summary>
    /// Half a second after the chase starts, this loops the chase clip on the shared AudioManager
    /// source.
    /// </summary>
    IEnumerator NeighborChaseSounds()
    {
        yield return new WaitForSeconds(.5f);
        AudioManager.Instance.audioSource.clip = AudioManager.Instance.chaseSound;
        AudioManager.Instance.audioSource.loop = true;
        AudioManager.Instance.audioSource.Play();
    }

    void Move()
    {
        #region neighborMove
        if (neighborMOD == modes.IDLE)
        {
            // Reassigned every IDLE frame, which replaces any chase destination once the mode
            // drops.
            navMesh.destination = patrolPoint[randIndex].position;
            if (!neighborSounds)
            {
                neighborSounds = true;
                AudioManager.Instance.audioSource.clip = null;
                AudioManager.Instance.audioSource.loop = false;
                AudioManager.Instance.audioSource.Stop();
            }
            float distance = Vector3.Distance(transform.position, patrolPoint[randIndex].position);
            // Within 2 units of the point, the neighbor stops and starts a single NewPatrol.
            if (distance < 2 && callNewPatrol)
            {
                speed = STOP;
                StartCoroutine(NewPatrol());
                callNewPatrol = false;
            }
        }
        #endregion
    }

    /// <summary>
    /// After a 3 s pause, it draws indices until one differs from the current one, then picks
    /// RUN_SPEED with a 20% chance, otherwise WALK_SPEED, which restarts movement.
    /// </summary>
    IEnumerator NewPatrol()
    {
        yield return new WaitForSeconds(3f);
        while (true)
        {
            int oldRandIndex = randIndex;
            randIndex = Random.Range(0, patrolPoint.Length);
            if (oldRandIndex != randIndex)
            {
                if (Random.value < 0.2f)
                {
                    speed = RUN_SPEED;
                }
                else
                {
                    speed = WALK_SPEED;
                }
                callNewPatrol = true;
                break;
            }
        }
    }
    void STOPFOLLOW()
    {
        neighborMOD = modes.IDLE;
        speed = WALK_SPEED;
        // Cancels any other pending STOPFOLLOW; stoppedFollow lets Update clear playeratHome on
        // the next frame.
        CancelInvoke("STOPFOLLOW");
        stoppedFollow = true;
    }
    void OnCollisionEnter(Collision other)
    {
        Obj obj = other.gameObject.GetComponent<Obj>();
        // Only thrown Obj objects count. Above a saved force of 1200 the neighbor falls and
        // WakeAnim runs 3 s later; a weaker throw slows it and Hit makes it chase after 1.3 s. For
        // example, a force of 1500 gives the fall and 800 the short hit.
        if (obj != null && obj.throwded)
        {
            float throwForce = obj.throwForceSAVED;
            if (throwForce > 1200)
            {
                print(throwForce);
                anim.SetTrigger("hitfall");
                speed = STOP;
                neighborMOD = modes.FALL;
                hitted = true;
                AudioManager.Instance.PlaySound(AudioManager.Instance.neighborFallHit);
                Invoke("WakeAnim", 3f);
            }
            else
            {
                speed = WALK_SPEED;
                anim.SetTrigger("hit");
                hitted = true;
                AudioManager.Instance.PlaySound(AudioManager.Instance.neighborHit);
                Invoke("Hit", 1.3f);
            }
        }
    }
    void Hit()
    {
        // Switches to FOLLOW whatever the distance, so even a far light hit starts a chase.
        neighborMOD = modes.FOLLOW;
        hitted = false;

    }
    void WakeAnim()
    {
        anim.SetTrigger("wake");
        // Chases if the last measured distance is 25 or less, otherwise patrols.
        speed = RUN_SPEED;
        hitted = false;
        if (playerDistance > 25)
        {
            neighborMOD = modes.IDLE;
        }
        else
        {
            neighborMOD = modes.FOLLOW;
        }
    }
    /// <summary>
    /// catchAnim lets the catch play once, and gameRestart lets GameEnd be scheduled once, one
    /// second later. CatchOpener turns both back on.
    /// </summary>
    public void CatchAnim()
    {
        if (catchAnim)
        {
            anim.SetTrigger("catch");

            if (gameRestart)
            {
                Invoke("GameEnd", 1);
                gameRestart = false;
            }
            catchAnim = false;
        }
    }
    /// <summary>
    /// Bed variant of CatchAnim using the catch2 trigger; the bed branch of Update schedules it.
    /// </summary>
    public void CatchAnim2()
    {
        if (catchAnim)
        {
            anim.SetTrigger("catch2");

            if (gameRestart)
            {
                Invoke("GameEnd", 1);
                gameRestart = false;
            }
            catchAnim = false;

        }
    }
    void GameEnd()
    {
        // The coroutine is started on the GameManager, so it runs under that component rather than
        // this one.
        manager.StartCoroutine(manager.GameRestart());
    }

    public void IdleAnim()
    {
        anim.SetTrigger("idle");
    }
    void endGameAnim()
    {
        // catchAnim limits this to once per round. It picks attack or attack2 at 50/50, disables
        // player control and saves the incremented count; the count test passes only when it
        // becomes 1.
        if (catchAnim)
        {
            if (Random.value>0.5f)
            {
                anim.SetTrigger("attack");
            }
            else
            {
                anim.SetTrigger("attack2");
            }
            catchAnim = false;
            neighborCaughtTimer++;
            player.GetComponent<FirstPersonController>().enabled = false;

            PlayerPrefs.SetInt("neighborCaughtTimer", neighborCaughtTimer);

            if (neighborCaughtTimer > 0 && neighborCaughtTimer < 2)
            {
                print("achievement05");
            }
        }
    }
    void OnTriggerEnter(Collider other)
    {
        // onGround follows the last trigger entered: true for the ground tag, false for any other.
        if (other.transform.tag == "ground")
        {
            onGround = true;
        }
        else if (other.transform.tag != "ground")
        {
            onGround = false;
        }
    }
}
