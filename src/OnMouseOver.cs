/*
 * Shows the Text on the third child when Show is called and hides it on ShowExit.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class OnMouseOver : MonoBehaviour
{
    public Text overTxt;

	// Use this for initialization
	void Start ()
    {
        overTxt = transform.GetChild(2).GetComponent<Text>();
    }

    public void Show ()
    {
		overTxt.enabled = true;
    }

    public void ShowExit()
    {
        overTxt.enabled = false;
    }
}
