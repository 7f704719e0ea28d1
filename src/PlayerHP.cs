/*
 * Keeps the player's health and reacts to collisions by tag. Update copies curHealth into lifeBar
 * and the "Life" label each frame; at zero or below it shows GameOverUI and sets Time.timeScale to
 * 0. OnCollisionEnter heals 20 on "HP" up to maxHealth, adds 5 score on "Score" through
 * GameManager.AddScore0, and takes 20 on "Bullet" unless PlayerCtrl.isDefend is set. Only an
 * undefended lethal hit sets isGameOver, which makes GameManager save the run.
 */
using UnityEngine;
using UnityEngine.UI;
using TinyTeam.UI;
using UnityEngine.SceneManagement;

public class PlayerHP : MonoBehaviour
{
    public bool isGameOver;
    public AudioClip dajiClip;
    public AudioClip cllisonClip;
    public AudioSource asr;

    public Text life;
    public Slider lifeBar;

    public float curHealth;
    public float maxHealth = 100.0f;

    public static PlayerHP instance;

    public void Awake()
    {
        instance = this;
    }
    void Start()
    {
        lifeBar = GameObject.Find("lifeBar").GetComponent<Slider>();
        life = GameObject.Find("Life").GetComponent<Text>();
    }
    public void ReStart()
    {
        SceneManager.LoadScene("Avoid the barrage");
    }


    public void Back()
    {
        SceneManager.LoadScene("SampleScene_1");
    }
    // Update is called once per frame
    void Update()
    {
        // The label shows the slider's value, for example "60/100" after two hits from full
        // health.
        life.text = lifeBar.value.ToString()+"/"+maxHealth;
        if (curHealth <= 0)
        {
            lifeBar.value = 0;
            TTUIPage.ShowPage<GameOverUI>();
            Time.timeScale = 0;
        }
        else
            lifeBar.value = curHealth;
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.transform.tag == "HP")
        {
            asr.PlayOneShot(cllisonClip);
            // Example: at 90, AddHP raises health to 110, and the next check clamps it to 100.
            if (instance.curHealth <= maxHealth)
            {
                GameManager.instance.AddHP();

            }
            if (instance.curHealth >= maxHealth)
            {
                instance.curHealth = maxHealth;
            }
        }
        if (collision.transform.tag == "Score")
        {
            asr.PlayOneShot(cllisonClip);
            GameManager.instance.AddScore0();
        }
        if (collision.transform.tag == "Bullet")
        {
            asr.PlayOneShot(dajiClip);
            // With isDefend set, a hit leaves curHealth unchanged and only refreshes the bar.
            if (PlayerCtrl.instance.isDefend)
            {
                curHealth -= 0;
                if (curHealth > 0)
                {
                    lifeBar.value = curHealth;
                }
                else if (curHealth <= 0)
                {
                    lifeBar.value = 0;
                    Time.timeScale = 0;

                }

            }
            else
            {
                // From 100, five hits give 80, 60, 40, 20 and 0; the fifth ends the game.
                curHealth -= 20;
                if (curHealth > 0)
                {
                    lifeBar.value = curHealth;
                }
                else if (curHealth <= 0)
                {
                    instance.isGameOver = true;
                    lifeBar.value = 0;
                    Time.timeScale = 0;

                }
            }
            

        }
    }
}
