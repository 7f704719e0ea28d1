/*
 * Moves the player from the ETCInput joystick axes, shows the saved name above it, and holds the
 * isDefend flag that PlayerHP checks to ignore bullet damage.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerCtrl : MonoBehaviour
{


    public static PlayerCtrl instance;
    public float speed;
    public  bool isDefend;
    public Text playerName;
    public GameObject defendUI;
    public void Awake()
    {
        instance = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        playerName = GameObject.Find("Player/Canvas/Text").GetComponent<Text>();
        if (PlayerPrefs.GetString("userName")!=null)
        {
            playerName.text = PlayerPrefs.GetString("userName");
        }
        //背景UI界面设置不启用
        defendUI.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        float x = ETCInput.GetAxis("Horizontal"); //得到横轴[-1,1]
        float z = ETCInput.GetAxis("Vertical");   //得到纵轴[-1,1]

        // The axes are negated: with speed 5 and 0.02 s per frame, a full right push moves x by
        // -0.1. Rotation is reset to identity right after, so the next local-space Translate
        // matches the world axes.
        transform.Translate(-x * speed * Time.deltaTime, 0, -z * speed * Time.deltaTime);

        transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));

    }

    public void WuDi()
    {
        Debug.LogError(isDefend);
        // Shows the shield panel only if isDefend was set first, as JiNengCD.OnClik1 does before
        // calling.
        if (isDefend)
        {
            defendUI.SetActive(true);
        }

    }
    public void DestoryWuDi()
    {
        Debug.LogError(isDefend);
        isDefend = false;
    }
}
