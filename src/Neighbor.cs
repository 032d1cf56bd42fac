/*
 * Runs the neighbour as a small state machine over the modes enum. IDLE walks between random
 * patrol points, FOLLOW chases the player on the NavMeshAgent, and FALL and STUCK hold him after a
 * heavy hit or a trap. Update checks traps, patrols or chases through Move and Follow, then
 * changes mode from player distance, the hiding flags on FpsRaycast and the secret cameras. The
 * public speed field is copied to the agent each frame and is also read by NeighborFootStep. Timed
 * effects use Invoke and coroutines that later reset flags such as stucked, hitted, catchAnim and
 * stoppedFollow.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.PlayerLoop;
using Random = UnityEngine.Random;

public class Neighbor : MonoBehaviour {

    /// <summary>
    /// Move acts only in IDLE and Follow only in FOLLOW, so in FALL or STUCK he stands still until
    /// a timer changes the mode.
    /// </summary>
    public enum modes {
        IDLE,
        FALL,
        FOLLOW,
        STUCK
    }

    private Animator anim;
    private NavMeshAgent navMesh;

    public modes neighborMOD;
    
    private GroundCheckerRay checkerRay;
    
    public Transform[] patrolPoint;
    public GameObject player;
    public GameObject homePoint;

    private int randIndex;

    private Cupboard[] cupboards;
    private Bed[] beds;
    private SecretCam[] secretcams;
    public float speed;

    [HideInInspector] public bool CupboardCatch;

    private const float RUN_SPEED = 7;
    private const float WALK_SPEED = 2;
    private const float STOP = 0;

    private float playerDistance;
    private float playerHomeDistance;
    private float timer;
    private bool callNewPatrol;
    private bool hitted;
    private bool playeratHome;
    private bool stoppedFollow;
    private bool bedCatch;
    public bool cathed;
    public bool bedCathed;
    public bool endGame;
    private bool gameRestart;
    private bool catchAnim;
    private bool neighborSounds;

    public bool onGround;

    private GameManager manager;
    
    private int neighborCaughtTimer;

    private bool stucked;

    private Trap[] traps;

    /// <summary>
    /// The Inspector value of speed goes to the agent first. Then speed becomes WALK_SPEED, which
    /// Update copies to the agent from the first frame on.
    /// </summary>
    void Start ()
    {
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
        secretcams = FindObjectsOfType<SecretCam>();
        endGame = CupboardCatch = bedCatch = cathed = false;
        
        timer = 0;
        randIndex = Random.Range(0, patrolPoint.Length);
        anim = GetComponent<Animator>();
        navMesh = GetComponent<NavMeshAgent>();
        navMesh.speed = speed;
        speed = WALK_SPEED;
        callNewPatrol = true;
        hitted = false;
        playeratHome = false;
        stoppedFollow = false;
        neighborMOD = modes.IDLE;

        // Refreshing the agent, the cameras and the traps after half a second lets objects that were
        // enabled or spawned later be picked up. It also re-arms the chase sounds.
        Invoke("GetNavMesh", 0.5f);
        
        stucked = false;
    }

    /// <summary>
    /// Resets the neighbour like Start for reuse after a catch, but leaves the trap list and the
    /// catch counter alone. It also holds him in the caught state: cathed blocks new chases and
    /// catchAnim blocks catch animations until CatchOpener runs 4 seconds later.
    /// </summary>
    public void Init()
    {
        bedCathed = false;
        cupboards = FindObjectsOfType<Cupboard>();
        beds = FindObjectsOfType<Bed>();
        secretcams = FindObjectsOfType<SecretCam>();
        endGame = CupboardCatch = bedCatch = false;
        
        timer = 0;
        randIndex = Random.Range(0, patrolPoint.Length);
        anim = GetComponent<Animator>();
        navMesh = GetComponent<NavMeshAgent>();
        navMesh.speed = speed;
        speed = WALK_SPEED;
        callNewPatrol = true;
        hitted = false;
        playeratHome = false;
        stoppedFollow = false;
        neighborMOD = modes.IDLE;

        Invoke("GetNavMesh", 0.5f);
        
        catchAnim = false;
        cathed = true;

        Invoke("CatchOpener", 4);
        
        stucked = false;
    }

    private void CatchOpener()
    {
        catchAnim = true;
        gameRestart = true;
        cathed = false;
    }




    void GetNavMesh()
    {
        navMesh = GetComponent<NavMeshAgent>();
        secretcams = FindObjectsOfType<SecretCam>();
        traps = FindObjectsOfType<Trap>();
        neighborSounds = true;
    }
     void Update ()
     {
         
         // A trap catches him only while work is true and neighborStuck is false, and both flags
         // are flipped here, so the trap does not fire again while work stays false.
         foreach (Trap trap in traps)
         {
             if (trap.neighborTrapDistance < 1f && !trap.neighborStuck && trap.work)
             {
                 anim.SetTrigger("hit");
                 neighborMOD = modes.STUCK;
                 print("TRAPPED NEIGHBOR");
                 trap.neighborStuck = true;
                 trap.work = false;
             }
         }
         // While stucked is set, everything after this point is skipped, so no chase, catch or
         // camera rule applies. The trap check above still runs.
         if (stucked)
         {
             speed = STOP;
             navMesh.speed = STOP;
             anim.SetTrigger("idle");
             neighborMOD = modes.IDLE;
             return;
         }
         else
         {
             navMesh.speed = speed;
         }
         anim.SetFloat("speed", navMesh.speed);
         
         Move();
         Follow();
         
        // Measured after Move and Follow, so those methods see the previous frame's distances.
        playerDistance = Vector3.Distance(player.transform.position, transform.position);
        playerHomeDistance = Vector3.Distance(homePoint.transform.position, player.transform.position);

        // Starts a chase within 10 units, unless the neighbour is stunned or trapped, the player is
        // home or inside a cupboard, or the game is already over.
        if (playerDistance < 10 && neighborMOD != modes.STUCK && !hitted && !playeratHome && !player.GetComponent<FpsRaycast>().playerInside &&
            !cathed && !endGame)
        {
            neighborMOD = modes.FOLLOW;
        }
        // A catch needs FOLLOW, a gap under 2.7 units and the player hidden in neither a cupboard
        // nor a bed. It freezes him, ends the game and plays the attack through endGameAnim 0.1
        // seconds later.
        if (playerDistance < 2.7f && neighborMOD == modes.FOLLOW && !cathed &&
                 !player.GetComponent<FpsRaycast>().playerInside && !player.GetComponent<FpsRaycast>().playerBedHide)
        {
            speed = STOP;
            cathed = true;
            endGame = true;
            Invoke("endGameAnim", 0.1f);
        }

        // When the player is within 23 units of home, the chase ends 2 seconds later through
        // STOPFOLLOW. The next frame then clears both flags.
        if (playerHomeDistance < 23 && !stoppedFollow && !playeratHome && neighborMOD == modes.FOLLOW)
        {
            playeratHome = true;
            neighborMOD = modes.IDLE;
            speed = STOP;
            Invoke("STOPFOLLOW", 2);
        }
        else if (stoppedFollow)
        {
            stoppedFollow = playeratHome = false;
        }

        if (neighborMOD == modes.FOLLOW && player.GetComponent<FpsRaycast>().playerInside && playerDistance > 10)
        {
            neighborMOD = modes.IDLE;
            speed = WALK_SPEED;
        }

        else if (neighborMOD == modes.FOLLOW && player.GetComponent<FpsRaycast>().playerInside && playerDistance < 9 &&
                 playerDistance < 4)
        {
            cathed = true;
            speed = WALK_SPEED;
            foreach (Cupboard cupboard in cupboards)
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


        if (neighborMOD == modes.FOLLOW && player.GetComponent<FpsRaycast>().playerBedHide && playerDistance > 11)
        {
            neighborMOD = modes.IDLE;
            speed = WALK_SPEED;
        }

        else if (neighborMOD == modes.FOLLOW && player.GetComponent<FpsRaycast>().playerBedHide && playerDistance < 9)
        {
            Invoke("cathedOpener", 5f);
            speed = WALK_SPEED;
            foreach (Bed bed in beds)
            {
                if (bed.hide)
                {
                    bedCathed = true;
                    navMesh.destination = bed.neighborWaitPos.position;
                    Vector3 eRot = new Vector3(6.6f, -91.05f, -8.83f);
                    transform.rotation = Quaternion.Euler(eRot);
                }
            }

            if (bedCatch == false)
            {
                Invoke("CatchAnim2", 3.54f);
                bedCatch = true;
            }
        }

        // Any secret camera that sees the player forces a chase, overriding every give-up rule
        // checked above it in the same frame, but not a trap that has just closed.
        foreach (SecretCam secretCam in secretcams)
        {
            if (secretCam.SeePlayer && neighborMOD != modes.STUCK)
            {
                neighborMOD = modes.FOLLOW;
            }
        }

        // A trap sets STUCK, and here it becomes stucked. NOSTUCK and OpenStucked release it after
        // 3 seconds and then 2 more, so he is held for 5 seconds in all.
        if (neighborMOD == modes.STUCK && !(stucked))
        {
            stucked = true;
            speed = STOP;
            Invoke("NOSTUCK",3);
        }
    }

    void NOSTUCK()
    {
        neighborMOD = modes.IDLE;
        Invoke("OpenStucked",2);
        speed = WALK_SPEED;
    }

    void OpenStucked()
    {
        stucked = false;
        speed = WALK_SPEED;
    }

    private void cathedOpener()
    {
        
    }

    /// <summary>
    /// Acts only in FOLLOW before the game ends. If the GroundCheckerRay's last hit is tagged
    /// floor, the target is updated only while the player's CharacterController is grounded, so
    /// during a jump he keeps heading for the last grounded position.
    /// </summary>
    void Follow()
    {
        
        if (neighborMOD == modes.FOLLOW && !endGame)
        {
            if (checkerRay.hit.collider.tag == "floor")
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
         if (!hitted)
         {
             speed = RUN_SPEED;
         }

         // Chase audio starts once per chase. Move clears the flag's effect by re-arming it and
         // stopping the loop when he returns to IDLE.
         if (neighborSounds)
         {
             StartCoroutine(NeighborChaseSounds());
             StartCoroutine(NeighborSounds());
             neighborSounds = false;
         }
         
         // The give-up timer grows only while the player is over 30 units away and is never reset
         // when he comes closer. For example, 4 seconds far away and later 3 more add up to 7 and
         // end the chase.
         if (playerDistance > 30)
         {
             

             timer += Time.deltaTime;
             if (timer > 7)
             {
                 neighborMOD = modes.IDLE;
                 timer = 0;
             }
         }


         
        }
        

    }

    IEnumerator NeighborSounds()
    {
        AudioManager.Instance.PlaySound(AudioManager.Instance.neighborBreath);
        yield return new WaitForSeconds(1);
        
    }

    /// <summary>
    /// After half a second, the shared AudioManager source switches to the looping chase clip,
    /// replacing whatever clip it held.
    /// </summary>
    IEnumerator NeighborChaseSounds()
    {
        yield return new WaitForSeconds(0.5f);
        AudioManager.Instance.audioSource.clip = AudioManager.Instance.chaseSound;
        AudioManager.Instance.audioSource.loop = true;
        AudioManager.Instance.audioSource.Play();
    }
    /// <summary>
    /// In IDLE the current patrol point is set as the target every frame. Within 2 units he stops,
    /// and callNewPatrol keeps NewPatrol from starting again until it has picked the next point.
    /// </summary>
    void Move()
    {
        if (neighborMOD == modes.IDLE)
        {
            navMesh.destination = patrolPoint[randIndex].position;
            if (!neighborSounds) 
            {
                neighborSounds = true;
                AudioManager.Instance.audioSource.clip = null;
                AudioManager.Instance.audioSource.loop = false;
                AudioManager.Instance.audioSource.Stop();
            }

            var distance = Vector3.Distance(transform.position, patrolPoint[randIndex].position);
            if (distance < 2 && callNewPatrol)
            {
                speed = STOP;
                StartCoroutine(NewPatrol());
                callNewPatrol = false;
            }
        }
    }

    /// <summary>
    /// Waits 3 seconds, then draws indices until one differs from the current one. The loop ends
    /// only then, so it needs at least two patrol points. The next leg is run when Random.value is
    /// below 0.2, about one time in five, and walked otherwise.
    /// </summary>
    IEnumerator NewPatrol()
    {
        yield return new WaitForSeconds(3);

        while (true)
        {
            var oldRandIndex = randIndex;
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

    /// <summary>
    /// Cancels any other pending STOPFOLLOW calls and sets stoppedFollow. The next Update uses it
    /// to clear playeratHome, so the home rule can fire again.
    /// </summary>
    private void STOPFOLLOW() {
        neighborMOD = modes.IDLE;
        speed = WALK_SPEED;
        CancelInvoke("STOPFOLLOW");
        stoppedFollow = true;
    }
    
    /// <summary>
    /// Only a thrown Obj counts. A saved force above 1200, say 1500, knocks him into FALL until
    /// WakeAnim runs 3 seconds later. A force of 1200 or less, say 800, plays a hit, sets walking
    /// speed and makes him chase 1.3 seconds later through Hit.
    /// </summary>
    void OnCollisionEnter(Collision other)
    {
        var obj = other.gameObject.GetComponent<Obj>();
        if (obj != null && obj.throwded)
        {
            var hitForce = obj.throwForceSAVED;
            if (hitForce > 1200)
            {
                print(hitForce);
                anim.SetTrigger("hitfall");
                speed = STOP;
                neighborMOD = modes.FALL;
                hitted = true;
                AudioManager.Instance.PlaySound(AudioManager.Instance.neighborFallHit);
                Invoke("WakeAnim", 3);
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
        neighborMOD = modes.FOLLOW;
        hitted = false;
    }
    
    /// <summary>
    /// Uses the last measured distance: he chases only if the player is within 25 units.
    /// </summary>
    void WakeAnim()
    {

        anim.SetTrigger("wake");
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
    /// CatchAnim and CatchAnim2 play their trigger only while catchAnim is set, and schedule
    /// GameEnd only while gameRestart is set. CatchOpener sets both flags again after Init.
    /// </summary>
    public void CatchAnim()
    {
        if (catchAnim)
        {
            anim.SetTrigger("catch");
            if (gameRestart)
            {
                Invoke("GameEnd",1);
                gameRestart = false;
            }
            catchAnim = false;
        }
    }

    public void CatchAnim2()
    {
        if (catchAnim)
        {
            anim.SetTrigger("catch2");
            if (gameRestart)
            {
                Invoke("GameEnd",1);
                gameRestart = false;
            }
            catchAnim = false;
        }
    }

    void GameEnd()
    {
       manager.StartCoroutine(manager.GameRestart());
    }

    public void IdleAnim()
    {
        anim.SetTrigger("idle");
    }

    /// <summary>
    /// The catch is counted in PlayerPrefs before the checks, so the checks see the new total. The
    /// first catch makes it 1 and prints the first message, the fifth makes it 5 and prints the
    /// second, and any other total prints neither.
    /// </summary>
    void endGameAnim()
    {
        if (catchAnim)
        {
            anim.SetTrigger("attack");
            catchAnim = false;
            neighborCaughtTimer++;
            PlayerPrefs.SetInt("neighborCaughtTimer",neighborCaughtTimer);
            print(neighborCaughtTimer);
            if (neighborCaughtTimer>0 && neighborCaughtTimer<2)
            {
                print("achievement00");
            }

            if (neighborCaughtTimer > 4 && neighborCaughtTimer < 6)
            {
                print("achievement01");
            }
        }
    }

    /// <summary>
    /// Any trigger not tagged ground clears onGround, even while he is still touching a ground
    /// trigger.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.transform.tag == "ground")
        {
            onGround = true;
        }
        else if(other.transform.tag != "ground")
        {
            onGround = false;
        }
    }
}
