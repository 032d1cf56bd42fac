/*
 * Drives a two-step quest marker on a house. The sprite shows one tick the first time the player
 * comes within 3 units. It shows two ticks once three Obj colliders have entered the trigger while
 * the player was within 4 units. After one object is counted, the next counts only after the
 * player has stepped back to 5 units or more. The house is destroyed 3 seconds after the second
 * tick.
 */
using UnityEngine;



public class MyHousesc : MonoBehaviour
{
    public AudioSource houseSource;
    public AudioClip tickSound;
    
    public SpriteRenderer questSprite;
    public Sprite noTick;
    public Sprite OneTick;
    public Sprite TwoTick;

    private FpsRaycast pRay;
    
    public float Distance;

    private bool quest1Bool;
    private bool quest2Bool;
    
    private bool pointUP;

    private int count;
    
  

    private void Start()
    {
        quest1Bool = true;
        quest2Bool = true;
        questSprite.sprite = noTick;
        count = 0;
        pointUP = true;
        pRay = FindObjectOfType<FpsRaycast>();
    }

    private void Update()
    {
        // Refreshed every frame and read by OnTriggerEnter, which therefore uses the value from
        // the latest Update.
        Distance = Vector3.Distance(pRay.transform.position, transform.position);

        if (Distance >= 5)
        {
            pointUP = true;
        }
        if (Distance <= 3 && quest1Bool)
        {
            questSprite.sprite = OneTick;
            houseSource.PlayOneShot(tickSound,1);
            quest1Bool = false;
        }
      
    }

    private void OnTriggerEnter(Collider col)
    {
        if (Distance <= 4)
        {
            if (pointUP)
            {

                var obj = col.GetComponent<Obj>();
                if (obj != null)
                {
                    pointUP = false;
                    count++;
                }

                if (count >= 3 && quest2Bool )
                {
                    questSprite.sprite = TwoTick;
                    houseSource.PlayOneShot(tickSound,1);
                    quest2Bool = false;
                    Destroy(gameObject,3);
                }
            }
        }

    }
}
