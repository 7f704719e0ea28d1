/*
 * Uploads a name and score to the same dreamlo leaderboard, with none of the menu's scene or
 * nickname handling.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Networking;
using LitJson;
public class Switch_Scene2 : MonoBehaviour
{
    //这个URL是dreamlo注册账户后生成的数据地址由两个部分组成：1、dreamlo提供的URL       
    const string url = "http://dreamlo.com/lb/";//2、dreamlo生成的privatecode       

    //这个private是在dreamlo生成的（privateCode表示这是隐藏的只有自己人看，可用于上传数据）      
    const string privateCode = "YOUR_DREAMLO_PRIVATE_CODE";

    //这个public是在dreamlo生成的（pulicCode表示这是公开的所有人看，只用于下载）      
    const string pulicCode = "YOUR_DREAMLO_PUBLIC_CODE";
    /// <summary>
    /// 创建记录数据
    /// </summary>
    /// <param name="_userName"></param>
    /// <param name="_score"></param>
    /// <returns></returns>
    public IEnumerator CreatNewHighScore(string _userName, int _score)
    {
        // The path is the base url, the private code, /add/, the URL-escaped name, a slash and the
        // score; the private code is used because the public code serves only downloads.
        UnityWebRequest request = new UnityWebRequest(url + privateCode + "/add/" +
            UnityWebRequest.EscapeURL(_userName) //这个是对名字进行URL转码
            + "/" + _score);
        yield return request.SendWebRequest();//请求

        // An HTTP or network failure is only logged, and the score is not sent again.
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
}
