/*
 * Tracks three coloured cables that the player connects by looking at a cable end and pressing
 * Interact while standing near both that end and its matching loose piece. Each connection
 * destroys the loose piece, sets its colour flag, and from then on both cable meshes get the
 * glowing material every frame. Once all three flags are set, the train animator and its audio are
 * enabled and the horn plays, and train guards this so it happens once.
 */
using UnityEngine;

public class TrainCableController: MonoBehaviour
{
    public Animator trainAnim;
    
    /// <summary>
    /// Connection flags; in this class each one only goes from false to true.
    /// </summary>
    public bool red, blue, white;
    
    public Material redEmission;
    public Material blueEmission;
    public Material whiteEmission;
    
    public GameObject blueCable;
    public GameObject blueCable2;
    public GameObject redCable;
    public GameObject redCable2;
    public GameObject whiteCable;
    public GameObject whiteCable2;
    
    [Header("Real Object")]
    [Space(10)]
    public GameObject blueReal;
    [Header("Real Object")]
    [Space(10)]
    public GameObject redReal;
    [Header("Real Object")]
    [Space(10)]
    public GameObject whiteReal;
    
    FpsRaycast playerRay;
    
    public bool train;
    
    /// <summary>
    /// Distances from the player ray's origin, recomputed every frame; the Real values keep their
    /// last reading once the loose piece is destroyed.
    /// </summary>
    float distRed, distWhite, distBlue;
    float RealdistRed, RealdistWhite, RealdistBlue;
    
    void Start()
    {
        train = false;
        // The train stays frozen with its audio off until all three cables are connected.
        trainAnim.enabled = false;
        trainAnim.GetComponent<AudioSource>().enabled = false;
        red = blue = white = false;
        playerRay = FindObjectOfType<FpsRaycast>();
    }
    
    void Update()
    {
        if (red && blue && white && !train)
        {
            trainAnim.enabled = true;
            train = true;
            trainAnim.GetComponent<AudioSource>().enabled = true;
            AudioManager.Instance.PlaySound(AudioManager.Instance.trainHorn);
        }
        if (white)
        {
            whiteCable.GetComponent<Renderer>().material = whiteEmission;
            whiteCable2.GetComponent<Renderer>().material = whiteEmission;
        }
        if (red)
        {
            redCable.GetComponent<Renderer>().material = redEmission;
            redCable2.GetComponent<Renderer>().material = redEmission;
        }
        if (blue)
        {
            blueCable.GetComponent<Renderer>().material = blueEmission;
            blueCable2.GetComponent<Renderer>().material = blueEmission;
        }
        distRed = Vector3.Distance(playerRay.transform.position, redCable2.transform.position);
        distWhite = Vector3.Distance(playerRay.transform.position, whiteCable2.transform.position);
        distBlue = Vector3.Distance(playerRay.transform.position, blueCable2.transform.position);
        if (redReal != null)
        {
            RealdistRed = Vector3.Distance(playerRay.transform.position, redReal.transform.position);
        }
        if (whiteReal != null)
        {
            RealdistWhite = Vector3.Distance(playerRay.transform.position, whiteReal.transform.position);
        }
        if (blueReal != null)
        {
            RealdistBlue = Vector3.Distance(playerRay.transform.position, blueReal.transform.position);
        }
        // !red is checked before redReal.activeInHierarchy, so once the piece is destroyed and red
        // is true, the destroyed object is never read. Both distances must be under 3 units: for
        // example, 2.5 to the cable end and 3.2 to the loose piece does not connect.
        if (distRed < 3f && !red && CnControls.CnInputManager.GetButtonDown("Interact") 
            && redReal.activeInHierarchy && playerRay.hit.transform.name == redCable2.transform.name && RealdistRed < 3f)
        {
            Destroy(redReal);
            red = true;
            AudioManager.Instance.PlaySound2(AudioManager.Instance.shortElectiricty, 0.5f);
        }
        if (distBlue < 3f && !blue && CnControls.CnInputManager.GetButtonDown("Interact") 
            && blueReal.activeInHierarchy && playerRay.hit.transform.name == blueCable2.transform.name && RealdistBlue < 3f)
        {
            Destroy(blueReal);
            blue = true;
            AudioManager.Instance.PlaySound2(AudioManager.Instance.shortElectiricty, 0.5f);
        }
        if (distWhite < 3f && !white && CnControls.CnInputManager.GetButtonDown("Interact") 
            && whiteReal.activeInHierarchy && playerRay.hit.transform.name == whiteCable2.transform.name && RealdistWhite < 3f)
        {
            Destroy(whiteReal);
            white = true;
            AudioManager.Instance.PlaySound2(AudioManager.Instance.shortElectiricty, 0.5f);
        }
    }
}
