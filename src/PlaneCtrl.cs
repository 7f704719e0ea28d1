/*
 * Every cd seconds, if the ButtonClick on the GameManager object reports openMusic, recolors each
 * plane with random RGB and an alpha between 0.5 and 1; t resets either way.
 */
using UnityEngine;

public class PlaneCtrl : MonoBehaviour
{
    public GameObject[] plane;
    private float t;
    public float cd;
    ButtonClick buttonClick;
    public void Start()
    {
        // Needs GameManager.instance, which is set in its Awake, and a ButtonClick on that same
        // object.
        buttonClick = GameManager.instance.transform.GetComponent<ButtonClick>();
    }
    /// <summary>
    /// 随机颜色
    /// </summary>
    public void SuiJiColor()
    {
        for (int i = 0; i < plane.Length; i++)
        {
            // Renderer.material gives each renderer its own material instance, so the planes
            // change color independently.
            plane[i].transform.GetComponent<MeshRenderer>().material.color = new Color(Random.Range(0f, 1f), Random.Range(0f, 1f), Random.Range(0f, 1f), Random.Range(0.5f, 1));
        }
    }
    // Update is called once per frame
    void Update()
    {
        t += Time.deltaTime;
        if (t > cd)
        {

            if (buttonClick.openMusic)
            {
                SuiJiColor();
            }
            t = 0;
        }
    }
}
