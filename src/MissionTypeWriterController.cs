/*
 * Types a mission description into a text field, shows a close button 2 seconds after typing ends,
 * and destroys the object 5 seconds after that. The button stops the coroutine and hides the
 * canvas.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class MissionTypeWriterController : MonoBehaviour {

    [SerializeField] Text levelPrintText;
    string[] LEVEL_DESCRIPTION;
    public GameObject closeButton;

	// Use this for initialization
	void Start () 
    {
        closeButton.SetActive(false);
        // selectedLevel is zero-based, so level 0 is logged as LevelStart:1.
        SingeltonBase<GAManager>.Instance.LogDesignEvent("GamePlay:LevelStart:" + (Constants.selectedLevel + 1).ToString());
	}

    public IEnumerator TypeWriter(string stringlevelText)
    {
        int index = 0;
        string stl = string.Empty;

        // An empty description hides the canvas at once instead of typing.
        if (stringlevelText == string.Empty)
        {
            onBtnClick();
        }

        while (index < stringlevelText.Length)
        {
            stl += stringlevelText[index++];
            levelPrintText.text = stl;
            yield return new WaitForSeconds(0.05f);
        }

        yield return new WaitForSeconds(2.0f);
        closeButton.SetActive(true);
        yield return new WaitForSeconds(5.0f);

        if (gameObject)
        {
            Destroy(gameObject);
        }
    }

    public void onBtnClick()
    {
        StopAllCoroutines();
        transform.GetComponent<Canvas>().enabled = false;
    }
}
