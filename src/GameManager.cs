/*
 * Runs the play scene's clock, score and spawns: each frame it advances the timer shown in time,
 * may spawn one of two Resources prefabs, and refreshes the coin label from the "COIN" PlayerPrefs
 * key. Score rises by 2 each second through AddScore1 and by 5 per pickup through AddScore0, which
 * PlayerHP calls. Start reaches PlayerCtrl.instance and PlayerHP.instance, so their Awake must
 * already have run. Once PlayerHP sets isGameOver, the timer method saves time, score, name and
 * coins to PlayerPrefs, where ListView later reads "userName" and "toalScore".
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TinyTeam.UI;

public class GameManager : MonoBehaviour
{


    public bool isJianSu;
    public float m_Timer;   //时间
    public int m_Hour;
    public int m_Minute;
    public int m_Second;

    public int count;
    public float num;

    public Text score;
    public Text time;
    public static GameManager instance;
    const string url = "http://dreamlo.com/lb/";
    const string privateCode = "YOUR_DREAMLO_PRIVATE_CODE";
    const string pulicCode = "YOUR_DREAMLO_PUBLIC_CODE";

    public int totalScore;
    public int totalTime;
    public int total_time;  //储存时长
    public int total_Score;

    public Text coin;
    public Button coinBtn;
    public int _coin;
    public bool isFirstCoin;
    public GameObject[] skillBtns;
    public void Awake()
    {
        instance = this;
    }
    void Start()
    {
        Time.timeScale = 1;
        score = GameObject.Find("Score/Text").GetComponent<Text>();
        time = GameObject.Find("Time/Text").GetComponent<Text>();
        PlayerCtrl.instance.transform.position = new Vector3(0, 1, 0);
        PlayerHP.instance.curHealth = PlayerHP.instance.maxHealth;
        m_Timer = 0f;
        // Calls AddScore1 after 1 second and then every second; Invoke timing follows
        // Time.timeScale, so this scoring stops when PlayerHP sets it to 0.
        InvokeRepeating("AddScore1", 1, 1);
    }

    // Update is called once per frame
    void Update()
    {
        Ji_shi_qi();
        CreatBuJiPin();
        // While isJianSu is true, finding any object tagged Bullet sets BulletCtrl.instance.speed
        // to 100.
        GameObject[] obj = FindObjectsOfType<GameObject>();
        foreach (var item in obj)
        {
            if (item.tag == "Bullet")
            {
                if (isJianSu)
                {
                    BulletCtrl.instance.speed = 100;
                }

            }
        }
        // _coin is reread every frame, so a change to it made elsewhere must also be written to
        // "COIN", or this line overwrites it on the next frame.
        _coin = PlayerPrefs.GetInt("COIN");
        coin.text = _coin.ToString();
    }


    /// <summary>
    /// 分数增加0
    /// </summary>
    public void AddScore0()
    {
        count += 5;
        score.text = count.ToString();
        ShuaXin();
    }
    /// <summary>
    /// 分数增加1
    /// </summary>
    public void AddScore1()
    {
        count += 2;
        score.text = count.ToString();
        ShuaXin();
    }
    /// <summary>
    /// 血量增加
    /// </summary>
    public void AddHP()
    {
        // There is no cap here; PlayerHP clamps curHealth to maxHealth after calling this.
        PlayerHP.instance.curHealth += 20;
    }


    /// <summary>
    /// 分数刷新
    /// </summary>
    public void ShuaXin()
    {
        score.text = count.ToString();
    }

    /// <summary>
    /// 计时器
    /// </summary>
    public void Ji_shi_qi()
    {
        m_Timer += Time.deltaTime;
        //第几秒
        m_Second = (int)(m_Timer);
        if (m_Second > 59)
        {
            m_Second = (int)m_Timer % 60;
        }

        //第几分
        m_Minute = (int)(m_Timer / 60);
        if (m_Minute > 59)
        {
            m_Minute %= 60;
        }
        //第几小时
        m_Hour = (int)(m_Timer / 3600);
        if (m_Hour >= 24)
        {
            // After 24 hours the timer restarts from zero, but the frame that detects this still
            // shows hour 24.
            m_Timer = 0f;
        }
        //时间
        time.text = string.Format("{0:d2}:{1:d2}:{2:d2}", m_Hour, m_Minute, m_Second);
        // After game over Time.timeScale is 0, so deltaTime is 0 and this block runs again each
        // frame, saving the same values.
        if (PlayerHP.instance.isGameOver == true)
        {
            totalTime = (int)m_Timer;
            PlayerPrefs.SetInt("totalTime", totalTime);
            total_time = PlayerPrefs.GetInt("totalTime");

            totalScore = count;
            PlayerPrefs.SetInt("toalScore", totalScore);
            total_Score = PlayerPrefs.GetInt("toalScore");
            if (PlayerPrefs.GetString("userName") != null)
            {
                PlayerPrefs.SetString("userName", PlayerCtrl.instance.playerName.text);
            }
            PlayerPrefs.SetInt("COIN", _coin);
        }
    }

    /// <summary>
    /// 创建不及品
    /// </summary>
    float CreatTime = 5;
    public void CreatBuJiPin()
    {
        CreatTime -= Time.deltaTime;
        if (CreatTime <= 0)
        {
            // The int overload of Random.Range excludes its maximum, so the next wait is 4 to 10
            // whole seconds and the prefab is "bujipin0" or "bujipin1".
            CreatTime = UnityEngine.Random.Range(4, 11);
            Instantiate(Resources.Load<GameObject>("bujipin" + UnityEngine.Random.Range(0, 2)), new Vector3(UnityEngine.Random.Range(-8f, 8f), UnityEngine.Random.Range(0f, 0.7f), UnityEngine.Random.Range(-4f, 4f)), Quaternion.identity);
        }
    }

    /// <summary>
    /// 技能减速
    /// </summary>
    public void JianSu()
    {
        StartCoroutine(DestoryJianSu());
    }
    IEnumerator DestoryJianSu()
    {
        yield return new WaitForSeconds(3);
        isJianSu = false;
      
    }

}
