using UnityEngine;

/// <summary>
/// Music switch on the GameManager object; PlaneCtrl recolours its planes only while openMusic is on.
/// </summary>
public class ButtonClick : MonoBehaviour
{
    public bool openMusic;
}
