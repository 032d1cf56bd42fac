/*
 * Reads the three valve flags every frame, counts how many are open and shows the matching
 * water-level sprite; valveAccess is true only while all three are open.
 */
using UnityEngine;

public class ValveController : MonoBehaviour
{
    /// <summary>
    /// Each field must point at the valve whose myValve matches, because a valve component only
    /// sets the flag for its own kind.
    /// </summary>
    public valve valve1;
    public valve valve2;
    public valve valve3;
    public bool valveAccess;

    public SpriteRenderer waterLevelSprite;
    public Sprite waterLevel0;
    public Sprite waterLevel1;
    public Sprite waterLevel2;
    public Sprite waterLevel3;

    void Start()
    {
        waterLevelSprite.sprite = waterLevel0;
    }

    void Update()
    {
        if (valve1.valveBool1 == true && valve2.valveBool2 == true && valve3.valveBool3 == true)
        {
            valveAccess = true;
            // With all three open, none of the one-valve or two-valve checks below can match, so
            // level 3 stays.
            waterLevelSprite.sprite = waterLevel3;
        }

        else{ valveAccess = false; }

        	// 1 level check

        if (valve1.valveBool1 == true && valve2.valveBool2 == false && valve3.valveBool3 == false)
        {
            // With no valve open, no check matches and the sprite keeps its last value, which is
            // level 0 from Start.
            waterLevelSprite.sprite = waterLevel1;
        }
        else if (valve1.valveBool1 == false && valve2.valveBool2 == true && valve3.valveBool3 == false)
        {
            waterLevelSprite.sprite = waterLevel1;
        }
        else if (valve1.valveBool1 == false && valve2.valveBool2 == false && valve3.valveBool3 == true)
        {
            waterLevelSprite.sprite = waterLevel1;
        }

        // 2 level check

        if (valve1.valveBool1 == true && valve2.valveBool2 == true && valve3.valveBool3 == false)
        {
            waterLevelSprite.sprite = waterLevel2;
        }
        else if (valve1.valveBool1 == true && valve2.valveBool2 == false && valve3.valveBool3 == true)
        {
            waterLevelSprite.sprite = waterLevel2;
        }
        else if (valve1.valveBool1 == false && valve2.valveBool2 == true && valve3.valveBool3 == true)
        {
            waterLevelSprite.sprite = waterLevel2;
        }
    }
}
