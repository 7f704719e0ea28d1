/*
 * Spawns a paoTaPrefab every cd seconds at a random ground point, with x in [-8, 8] and z in [-4,
 * 4], using the spawner's own rotation.
 */
using UnityEngine;

public class PaoTa_Creat : MonoBehaviour
{

    float cd = 7;
    private float t;
    public GameObject paoTaPrefab;
    public static PaoTa_Creat instance;
    public void Awake()
    {
        instance = this;
    }
    void Start()
    {
        InvokeRepeating("Change", 60, 60);
    }

    // Update is called once per frame
    void Update()
    {

        t += Time.deltaTime;
        if (t > cd)
        {
            t = 0;
            Instantiate(paoTaPrefab, new Vector3(Random.Range(-8f, 8f), 0, Random.Range(-4f, 4f)), this.transform.rotation);
        }
    }
    public void Change()
    {
        // Trace every 60 s: 7 becomes 5, then 5 fails the test and becomes 4, which then repeats.
        if (cd > 6)
        {
            cd -= 2;
        }
        else
        {
            cd = 4;
        }


    }
}
