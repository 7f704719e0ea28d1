using UnityEngine;

public class GatlingGun : MonoBehaviour
{
    /// <summary>
    /// Must be assigned before play, or every frame throws on a null barrel.
    /// </summary>
    public Transform go_barrel;

    public float currentRotationSpeed;

    // Start is called before the first frame update
    private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
        GunRotation();
    }

    private void GunRotation()
    {
        // Speed is in degrees per second; scaling by Time.deltaTime gives the same spin at any
        // frame rate.
        go_barrel.transform.Rotate(0, 0, currentRotationSpeed * Time.deltaTime);
    }
}
