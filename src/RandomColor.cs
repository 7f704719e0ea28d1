using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
/// <summary>
/// Recolours its own Text every cd seconds and hides loadingUI three seconds after each enable.
/// </summary>
public class RandomColor : MonoBehaviour
{
    public Text _text;
    float t;
    public float cd;//文字闪烁时间
    public GameObject loadingUI;//加载中动画对象
    // Start is called before the first frame update
    void Start()
    {
       
    }
    //对象启动时
    private void OnEnable()
    {
        // Invoke looks the method up by name, so renaming LoadPlay silently stops the loading UI
        // from closing.
        Invoke("LoadPlay",3f);
    }
    /// <summary>
    ///让文字不停变色
    /// </summary>
    public void SuiJiColor()
    {
        // Needs a Text on this same object; the inspector value of _text is replaced on every
        // call.
        _text = transform.GetComponent<Text>();
        _text.text="Loading...";//文字
        // Alpha stays between 0.5 and 1 so the text never fades out completely.
        _text.GetComponent<Text>().color = new Color(Random.Range(0f,1f), Random.Range(0f,1f),Random.Range(0f,1f),Random.Range(0.5f,1f));//修改颜色
    }
    // Update is called once per frame
    void Update()
    {
        t+=Time.deltaTime;
        // Counting from zero keeps a steady interval of roughly cd seconds; a cd of zero or less
        // recolours every frame.
        if(t>cd){
            SuiJiColor();
            t=0;
        }
        

    }
/// <summary>
///跳转到游戏界面
/// </summary>
    public void LoadGame(){
       SceneManager.LoadScene("Avoid the barrage");
    }
    /// <summary>
    /// 关闭加载中动画
    /// </summary>
    public void LoadPlay()
    {
        loadingUI.gameObject.SetActive(false);
    }
}
