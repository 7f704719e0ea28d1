/*
 * Drives the menu and scene flow and talks to a dreamlo online leaderboard over HTTP. The GetName
 * coroutine checks the nickname typed into the menu against the leaderboard's public JSON. A new
 * name is saved to PlayerPrefs and the game scene loads a second later, while a taken name goes
 * ahead only if it matches the name saved from an earlier login. CreatNewHighScore uploads a name
 * and score through the private code, and GetNewHighScore downloads every entry and hands it to a
 * callback as a UserData list. The other public methods switch to the game, team or loading scene,
 * and RePlay clears tagged enemies and bullets after a game over before reloading.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Networking;
using LitJson;
public class Switch_Scene : MonoBehaviour
{
    #region 单例设计模式
    /// <summary>
    /// Set in Awake to whichever instance woke last; earlier instances are not destroyed, so other
    /// scripts always reach the most recently awakened one.
    /// </summary>
    public static Switch_Scene Instance; //声明单例
    private void Awake()
    {
        Instance = this;
    }
    #endregion

    //这个URL是dreamlo注册账户后生成的数据地址由两个部分组成：1、dreamlo提供的URL       
    const string url = "http://dreamlo.com/lb/";//2、dreamlo生成的privatecode       

    //这个private是在dreamlo生成的（privateCode表示这是隐藏的只有自己人看，可用于上传数据）      
    const string privateCode = "YOUR_DREAMLO_PRIVATE_CODE";

    //这个public是在dreamlo生成的（pulicCode表示这是公开的所有人看，只用于下载）      
    const string pulicCode = "YOUR_DREAMLO_PUBLIC_CODE";

    /// <summary>
    /// A name and score pair built from one leaderboard entry; the score comes from the JSON text
    /// through int.Parse.
    /// </summary>
    public class UserData//记录获取到的数据
    {
        public string userName;
        public int score;

        public UserData(string _userName, int _score)
        {
            this.userName = _userName;
            this.score = _score;
        }
    }

    /// <summary>
    /// Read by OpenSingleScene and GetName as the nickname to check; it must be 2 to 16 characters
    /// long.
    /// </summary>
    public Text userName;//输入的用户名
    public Text tips;//提示的文字

    /// <summary>
    /// Overlay shown while the nickname request is running and hidden again on a network error;
    /// when it is assigned, Start swaps it for the object at Loading/LoadingPanel 1 and hides it.
    /// </summary>
    public GameObject loading1;//加载
    public GameObject loading;//加载
    // Start is called before the first frame update
    void Start()
    {
        //等待场景加载完毕才能找到游戏对象
        //场景加载完后自动关闭加载动画
        if (tips == null) {
            
            // Without a tips label, this instance skips all of the menu setup, including the time
            // scale reset below.
            return;
        }
        // Game over pauses time and nothing else restores it on the way back to this menu.
        Time.timeScale = 1;
        if (loading1 != null)
        {
            loading1 = GameObject.Find("Loading/LoadingPanel 1").gameObject;
            loading1.gameObject.SetActive(false);
        }
        // The label is fetched again by object name, so the scene needs an object called tips that
        // carries a Text component.
        tips = GameObject.Find("tips").GetComponent<Text>();
        Debug.Log(PlayerPrefs.GetString("userName"));
        // GetString returns an empty string for a key that was never set, so a first-time player
        // sees only the prompt; otherwise the last saved nickname is appended.
        if (PlayerPrefs.GetString("userName")==null||PlayerPrefs.GetString("userName")=="")
        {
            tips.text = "Please enter your nickname."; 
        }
        else 
        {
            tips.text = "Please enter your nickname."+"Last login user name:"+PlayerPrefs.GetString("userName");
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (tips == null) { return; }

    }

    /// <summary>
    /// 创建记录数据
    /// </summary>
    /// <param name="_userName"></param>
    /// <param name="_score"></param>
    /// <returns></returns>
    public IEnumerator CreatNewHighScore(string _userName, int _score)
    {
        // The add request path is url, private code, /add/, the escaped name, a slash and the
        // score; for example, Ann with 30 gives .../add/Ann/30, and escaping stops characters such
        // as a slash in the name from splitting the path.
        UnityWebRequest request = new UnityWebRequest(url + privateCode + "/add/" + 
            UnityWebRequest.EscapeURL(_userName) //这个是对名字进行URL转码
            + "/" + _score);
        yield return request.SendWebRequest();//请求

        // Failures are only logged; the coroutine neither retries nor reports back to its caller.
        if (request.isHttpError || request.isNetworkError)//如果没有成功
        {
            Debug.LogError(request.error);//输出错误信息
        }
        else //成功
        {
            Debug.Log("add success!!");
        }
        request.Dispose();

    }
    /// <summary>
    /// 获取最新数据 回调函数
    /// </summary>
    /// <param name="callBack"></param>
    /// <returns></returns>
    public IEnumerator GetNewHighScore(UnityAction<List<UserData>> callBack)
    {
        // Reads all entries through the public code, which is used only for downloading.
        UnityWebRequest request = UnityWebRequest.Get(url + pulicCode + "/json");//获取公开的json数据
        yield return request.SendWebRequest();

        if (request.isHttpError || request.isNetworkError)//如果没有成功
        {
            Debug.LogError(request.error);
        }
        else
        {
            JsonData jsonData = JsonMapper.ToObject(request.downloadHandler.text);
            // dreamlo returns entry as an array when there are several scores and as a single
            // object when there is one, so both shapes are handled below; for example, an entry of
            // {"name":"Ann","score":"30"} yields a one-item list holding Ann with 30.
            JsonData info = jsonData["dreamlo"]["leaderboard"]["entry"];//转换数据

            List<UserData> userData = new List<UserData>();
            if (info.IsArray)//如果数据是数组（说明有多个数据）
            {

                foreach (JsonData item in info)//遍历每一个对象
                {
                    userData.Add(new UserData(item["name"].ToString(), int.Parse(item["score"].ToString())));//用户类型添加数据
                }
            }
            else //只有一组数据
            {
                userData.Add(new UserData(info["name"].ToString(), int.Parse(info["score"].ToString())));//用户类型添加数据
            }

            // The callback runs only on success; after a request error it is never called, so the
            // caller gets no empty list.
            callBack.Invoke(userData);//调用回调函数
        }
        request.Dispose();
    }
    /// <summary>
    /// 打开单人游戏界面
    /// </summary>
    public void OpenSingleScene()
    {
        // Names outside 2 to 16 characters are ignored with no overlay, no tip and no request.
        if(userName.text.Length<2|| userName.text.Length > 16)
        {
            return;
        }
        loading1.gameObject.SetActive(true);
        StartCoroutine(GetName());//获取数据库昵称
    }
    /// <summary>
    /// 判断昵称
    /// </summary>
    /// <returns></returns>
    IEnumerator GetName()
    {
        // The name is captured before the request, so anything typed while waiting does not change
        // what gets checked.
        string user_Name=userName.text;
            UnityWebRequest request = UnityWebRequest.Get(url + pulicCode + "/json");//获取公开的json数据
        yield return request.SendWebRequest();

        if (request.isHttpError || request.isNetworkError)//如果没有成功
        {
            Debug.LogError(request.error);
            tips.text = "Network error! " + request.error;
            loading1.gameObject.SetActive(false);
        }
        else
        {
            JsonData jsonData = JsonMapper.ToObject(request.downloadHandler.text);
            JsonData info = jsonData["dreamlo"]["leaderboard"]["entry"];//转换数据
            List<string> names = new List<string>();
            if (info.IsArray)//如果数据是数组（说明有多个数据）
            {

                foreach (JsonData item in info)//遍历每一个对象
                {
                    names.Add(item["name"].ToString());//用户类型添加数据
                }
                // A taken name is accepted only when it equals the nickname stored on this device,
                // which is treated as the same player returning; any other match leaves the player
                // on the menu with the warning.
                if (names.Contains(user_Name))
                {
                    Debug.LogError(user_Name);
                    tips = GameObject.Find("tips").GetComponent<Text>();
                    Debug.LogError(tips);
                    if (tips != null)
                    {
                        tips.text = "The user name " + user_Name + " already exists! ";
                        Debug.LogError(PlayerPrefs.GetString("userName"));
                        if (user_Name == PlayerPrefs.GetString("userName"))
                        {
                            tips.text = "Enjoy now!";
                           // The one-second delay keeps the message on screen before the scene
                           // changes.
                           Invoke("LoadMainScene",1f);
                        }
                       
                    }

                }
                else
                {
                    tips = GameObject.Find("tips").GetComponent<Text>();
                    if (tips != null)
                    {
                        tips.text = "Congratulations! " + user_Name + " is your user name";
                        // A free name is stored locally, so on a later visit it matches the saved
                        // value and is let through as the returning player.
                        PlayerPrefs.SetString("userName", user_Name);
                        Invoke("LoadMainScene",1f);
                    }
                }


            }
            else //只有一组数据
            {
                Debug.Log(info["name"].ToString());
                // Makes the same decision as the array branch for a leaderboard that holds exactly
                // one entry.
                if (info["name"].ToString()!=user_Name)
                {
                    Debug.LogError("不存在name可以添加");
                    tips = GameObject.Find("tips").GetComponent<Text>();
                    if (tips != null)
                    {
                        tips.text = "Congratulations! " + user_Name + " is your user name";
                        PlayerPrefs.SetString("userName", user_Name);
                        Invoke("LoadMainScene", 1f);
                    }
                }
                else
                {
                    Debug.LogError(user_Name);
                    tips = GameObject.Find("tips").GetComponent<Text>();
                    if (tips != null)
                    {
                        tips.text = "The user name " + user_Name + " already exists! ";
                        if (user_Name == PlayerPrefs.GetString("userName"))
                        {
                            tips.text = "Enjoy now!";
                            Invoke("LoadMainScene", 1f);
                        }
                    }
                }
                

            }
        }
        request.Dispose();
    }
   /// <summary>
   /// 加载游戏场景
   /// </summary>
    public void LoadMainScene()
    {
        // The scene name must match a scene added to the build settings, or loading fails.
        SceneManager.LoadScene("Avoid the barrage");
    }
    /// <summary>
    /// 重玩
    /// </summary>
    public void RePlay()
    {
        // Tagged Enemy and Bullet objects are destroyed only after a game over, but the scene
        // reloads in every case.
        if (PlayerHP.instance.isGameOver)
        {
            GameObject[] enemy = GameObject.FindGameObjectsWithTag("Enemy");
            GameObject[] bullet = GameObject.FindGameObjectsWithTag("Bullet");
            for (int i = 0; i < enemy.Length; i++)
            {
                Destroy(enemy[i]);
            }
            for (int i = 0; i < bullet.Length; i++)
            {
                Destroy(bullet[i]);
            }

        }
        
        SceneManager.LoadScene("Avoid the barrage");
    }
    /// <summary>
    /// 跳转到小队模式游戏界面
    /// </summary>
    public void OpenTeamScene()
    {
        SceneManager.LoadScene("Avoid the barrage team");
    }
    /// <summary>
    /// 跳转到加载界面
    /// </summary>
    public void Switch() 
    {
        SceneManager.LoadScene("Loading");
      
    }

}
