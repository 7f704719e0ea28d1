using UnityEngine;

/// <summary>
/// Flies a bullet forward along its own facing. GameManager sets instance.speed while the slow-down skill runs.
/// </summary>
public class BulletCtrl : MonoBehaviour
{
    public float speed;
    public static BulletCtrl instance;
    public void Awake()
    {
        instance = this;
    }

    // Update is called once per frame
    void Update()
    {
        transform.Translate(0, 0, speed * Time.deltaTime);
    }
}
