/*
 * Registers a click listener that parses the first child's Text label as an integer and stores it
 * as LevelScreenManager's selected level.
 */
using UnityEngine;
using UnityEngine.UI;
public class CheckButtonNAme : MonoBehaviour
{
    Button myButton;
    // Use this for initialization
    void Start()
    {
        myButton = GetComponent<Button>();
        myButton.onClick.AddListener(() => SelectLevel());
    }

    void SelectLevel()
    {
        LevelScreenManager.instance.levelSelected = int.Parse(gameObject.transform.GetChild(0).GetComponent<Text>().text);
    }

}
