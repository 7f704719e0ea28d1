using UnityEngine;

public class RotFollow : MonoBehaviour
{
    public GameObject cam;//定义摄像机
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Copying the camera rotation keeps this UI facing the camera's view even when it sits off
        // centre.
        transform.rotation=cam.transform.rotation;//UI总 是正对玩家主视角
    }
}
