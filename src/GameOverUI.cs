/*
 * Pop-up page loaded from "UI/GameOverUI" that hides other pages; Awake wires the "no" child
 * button to Back, which loads SampleScene_1, while ReStart reloads the play scene.
 */
using TinyTeam.UI;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameOverUI : TTUIPage
    {
    public GameOverUI() : base(UIType.PopUp, UIMode.HideOther, UICollider.None)
    {
        uiPath = "UI/GameOverUI";
    }


    public override void Awake(GameObject go)
    {
        go.transform.Find("no").GetComponent<Button>().onClick.AddListener(Back);
        
    }


    public void ReStart()
    {
        SceneManager.LoadScene("Avoid the barrage");
    }


    public void Back()
    {
        SceneManager.LoadScene("SampleScene_1");
    }
}
