/*
 * Cooldown driver for a skill button. A click with coins spends one, saves it to "COIN" at once,
 * dims the button and sets timeover; Update then counts t up to skillcd, shrinking the skill fill
 * and showing the time left. OnClik1 turns on the player's defend state through PlayerCtrl.WuDi,
 * while OnClik2 sets GameManager.isJianSu and starts its 3-second reset. Without coins, either
 * click shows "Lack of money!" on defendUI. Clicks do nothing while Time.timeScale is 0, which
 * PlayerHP sets at game over.
 */
using UnityEngine;
using UnityEngine.UI;

public class JiNengCD : MonoBehaviour
{
    public float skillcd;
    public Image skill;
    public Text cdTime;
    public bool timeover;
    public Image BtnMask;
    float t;
    /// <summary>
    /// Each JiNengCD overwrites this in Awake, so with several skill buttons it refers to the last
    /// one awoken.
    /// </summary>
    public static JiNengCD instance;
    public void Awake()
    {
        instance = this;
        skillcd = 3f;
    }

    // Start is called before the first frame update
    void Start()
    {
        cdTime.transform.gameObject.SetActive(false);
        BtnMask.transform.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (timeover)
        {
            BtnMask.transform.gameObject.SetActive(true);
            cdTime.transform.gameObject.SetActive(true);
            t += Time.deltaTime;

            // Example with skillcd 3 and t 1.2: the fill is 0.6 and the label reads "1.80".
            skill.fillAmount = (skillcd - t) / skillcd;
            cdTime.text = (skillcd - t).ToString("f2");


            if (t > skillcd)
            {
                skill.fillAmount = 0;
                // Undoes the half-transparent black tint set on click.
                GetComponent<Image>().color = Color.white;
                t = 0;
                timeover = false;
                cdTime.transform.gameObject.SetActive(false);
                BtnMask.transform.gameObject.SetActive(false);
            }
        }

    }

    public void OnClik1()
    {
        if (Time.timeScale != 0)
        {
            if (GameManager.instance._coin != 0)
            {
                GameManager.instance._coin -= 1;
                PlayerPrefs.SetInt("COIN", GameManager.instance._coin);
                GetComponent<Image>().color = new Color(0, 0, 0, 0.5f);
                timeover = true;
                PlayerCtrl.instance.isDefend = true;
                PlayerCtrl.instance.WuDi();
            }
            else
            {
                GameManager.instance._coin = 0;
                PlayerPrefs.SetInt("COIN", GameManager.instance._coin);
                PlayerCtrl.instance.isDefend = true;
                PlayerCtrl.instance.defendUI.SetActive(true);
                // defendUI doubles as a message panel here: its "Defend" child text is replaced
                // with the warning.
                PlayerCtrl.instance.defendUI.transform.Find("Defend").GetComponent<Text>().text = "Lack of money!";
            }
        }
    }
    public void OnClik2()
    {
        if (Time.timeScale != 0)
        {
            if (GameManager.instance._coin > 0)
            {
                GameManager.instance._coin -= 1;
                PlayerPrefs.SetInt("COIN", GameManager.instance._coin);
                GetComponent<Image>().color = new Color(0, 0, 0, 0.5f);
                timeover = true;
                GameManager.instance.isJianSu = true;
                GameManager.instance.JianSu();
            }
            else
            {
                GameManager.instance._coin = 0;
                PlayerPrefs.SetInt("COIN", GameManager.instance._coin);
                PlayerCtrl.instance.isDefend = true;
                PlayerCtrl.instance.defendUI.SetActive(true);
                PlayerCtrl.instance.defendUI.transform.Find("Defend").GetComponent<Text>().text = "Lack of money!";

            }
        }
    }
}
