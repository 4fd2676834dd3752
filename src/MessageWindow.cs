/*
 * Shared pop-up message. Init registers Instance and hides the window at zero scale. ShowMessage
 * sets the text and restarts Show, which grows the window over timeA, holds it for wait, shrinks
 * it over timerV, and then deactivates it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class MessageWindow : MonoBehaviour
{

    public static MessageWindow Instance;

    public Text txt;

    public float timeA = 0.3f;
    public float wait = 0.6f;
    public float timerV = 0.3f;

    public void Init()
    {
        Instance = this;
        this.gameObject.SetActive(false);
        this.transform.localScale = Vector3.zero;
    }

    public void ShowMessage(string mes)
    {
        txt.text = mes;
        // Stopping by name first keeps only one Show running, and a new message restarts from the
        // current scale.
        StopCoroutine("Show");
        // The object is activated first, because Unity cannot start a coroutine on an inactive
        // GameObject.
        this.gameObject.SetActive(true);
        StartCoroutine("Show");
    }

    IEnumerator Show()
    {
        float time = 0;
        while (time < timeA)
        {
            time += TimeWJ.DeltaTime;
            // Each step lerps from the current scale with a rising t, so once time reaches timeA
            // the scale is exactly one.
            this.transform.localScale = Vector3.Lerp(this.transform.localScale,
                Vector3.one, time / timeA);
            yield return 1f;
        }

        time = 0;
        while (time < wait)
        {
            time += TimeWJ.DeltaTime;
            yield return 1f;
        }
        
        time = 0;
        while (time < timerV)
        {
            time += TimeWJ.DeltaTime;
            this.transform.localScale = Vector3.Lerp(this.transform.localScale,
                Vector3.zero, time / timerV);
            yield return 1f;
        }


        // The window ends at zero scale and inactive, as Init leaves it.
        gameObject.SetActive(false);
    }
}
