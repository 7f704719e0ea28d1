/*
 * Fills one ranking row from a Switch_Scene.UserData, putting the name into timeText and the score
 * into scoreText.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 列表容器脚本（挂在每一个排行容器上的脚本）
/// </summary>
public class ListCell : MonoBehaviour
{
    public Text timeText;
    public Text scoreText;


    /// <summary>
    /// 为每一个排行容器设置值
    /// </summary>
    /// <param name="data"></param>
    public void SetListCell(Switch_Scene.UserData data)
    {
        timeText.text = "Name: " + data.userName;
        scoreText.text = "Score: " + data.score;
    }
}
