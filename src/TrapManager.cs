/*
 * Spawns trap copies at random points from trapPoint, removing each used point so that no point
 * gets two traps.
 */
using System.Collections.Generic;
using UnityEngine;

public class TrapManager : MonoBehaviour
{
    public GameObject trapObj;

    public List<Transform> trapPoint;

    int randIndex;
    bool spawn;
    bool startSpawn;
    int c;

    void Start()
    {
        randIndex = Random.Range(0, trapPoint.Count);
        startSpawn = true;
    }

    void Update()
    {
        if (startSpawn)
        {
            if (c >= 2)
                return;
            // On the first Update, the first Spawn call does nothing because spawn starts false,
            // so three traps are placed if enough points exist; c then stays at 2 and later frames
            // return early.
            for (c = 0; c < 2; c++)
            {
                Spawn();
                spawn = true;
                Spawn();
                spawn = true;
            }
        }
    }
    void Spawn()
    {
        if (spawn && trapPoint.Count > 0)
        {
            Instantiate(trapObj, trapPoint[randIndex].position, trapObj.transform.rotation);
            trapPoint.RemoveAt(randIndex);
            randIndex = Random.Range(0, trapPoint.Count);
            spawn = false;
        }
    }
}
