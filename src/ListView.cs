using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ListView : MonoBehaviour
{
  
    public static ListView Instance;
    public GameObject listCellPrefab;
    // Start is called before the first frame update
    public void Awake()
    {
        // Submits the saved name and score first, then Start fetches the leaderboard.
        Instance = this;
        string username = PlayerPrefs.GetString("userName");
        int toalScore= PlayerPrefs.GetInt("toalScore");
        // Switch_Scene.Instance must already exist when this Awake runs.
        StartCoroutine(Switch_Scene.Instance.CreatNewHighScore(username, toalScore));
    }
    void Start()
    {
        DelayGet();
    }

    /// <summary>
    /// 销毁所有的容器
    /// </summary>
    public void DestoryCell()
    {
        // Destroy takes effect at the end of the frame, so childCount does not shrink during the
        // loop.
        for (int i = 0; i < transform.childCount; i++)   //先删除所有的单元格，再重新生成新的单元格
        {
            if (transform.childCount != 0)
            {
                Destroy(transform.GetChild(i).GetComponent<RectTransform>().gameObject);
            }

        }
        DelayGet();
    }
    public void RefreshButton()
    {
        SceneManager.LoadScene("SampleScene_1");
    }
    private void ShowScore()
    {
        DelayGet();
    }

    /// <summary>
    /// 延迟生成所有的容器
    /// </summary>
    public void DelayGet()
    {
        StartCoroutine(Switch_Scene.Instance.GetNewHighScore(GetHighScoreCallBack));  //调用异步方法获取数据

    }
    /// <summary>
    /// Adds one cell per entry without clearing old ones, so every fetch appends to the list.
    /// </summary>
    public void GetHighScoreCallBack(List<Switch_Scene.UserData> datas)
    {
        foreach (Switch_Scene.UserData data in datas)
        {
            //将预制体生成在Content下
            Instantiate(listCellPrefab, transform).GetComponent<ListCell>().SetListCell(data);
        }
    }
}
