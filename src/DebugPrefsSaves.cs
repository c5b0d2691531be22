/*
 * Shows the stored "saves" and "curLevel" integers every frame, 0 when a key is missing; pressing
 * P erases all PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class DebugPrefsSaves : MonoBehaviour
{
    public Text txtSaves;
    public Text txtCurSaves;

    // Update is called once per frame
    void Update()
    {
        txtSaves.text = PlayerPrefs.GetInt("saves").ToString();
        txtCurSaves.text = PlayerPrefs.GetInt("curLevel").ToString();
        if (Input.GetKeyDown(KeyCode.P))
        {
            PlayerPrefs.DeleteAll();
        }
    }
}
