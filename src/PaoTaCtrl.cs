/*
 * A turret that turns toward the object tagged "Player" and fires bulletPrefab from firePoint
 * every cd seconds. FixedUpdate slerps the rotation by a turnSpeed-scaled step on each physics
 * tick, where Time.deltaTime returns the fixed step. The first shot schedules the turret's
 * destruction 9 seconds later.
 */
using UnityEngine;

public class PaoTaCtrl : MonoBehaviour
{

    private float t;
    public GameObject bulletPrefab;
    public Transform firePoint;
    public GameObject target;

    public float speed;
    public float turnSpeed;

    public static PaoTaCtrl instance;

    float cd = 3;
    public void Awake()
    {
        instance = this;
    }

    private void Start()
    {

        target = GameObject.FindGameObjectWithTag("Player");
        InvokeRepeating("Change", 60, 60);
    }
    public void Change()
    {
        // Trace from 3: after 60 s cd is 1.5; after 120 s, 1.5 is not above 1.5, so cd becomes 1
        // and stays there.
        if (cd>1.5f)
        {
            cd -= 1.5f;//攻击间隔
        }
        else
        {
            cd = 1f;
        }

    }
    void EnemyAI()
    {
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(target.transform.position - transform.position), turnSpeed * Time.deltaTime);

    }

    // Update is called once per frame
    void Update()
    {

        t += Time.deltaTime;
        if (t > cd)
        {
            t = 0;
            Instantiate(bulletPrefab, firePoint.position, transform.rotation);
            Destroy(this.gameObject, 9);
        }
    }

    private void FixedUpdate()
    {
        EnemyAI();
    }
}
