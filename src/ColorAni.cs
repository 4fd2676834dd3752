using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 文字闪烁: on a Text, flashes it red and back while shown.
/// </summary>
public class ColorAni : MonoBehaviour
{
    public float interval = 0.3f;

    public void StartShow(bool show)
    {
        StopCoroutine("Flash");
        GetComponent<Text>().color = Color.white;
        if (show)
            StartCoroutine("Flash");
    }

    IEnumerator Flash()
    {
        Text txt = GetComponent<Text>();
        while (true)
        {
            txt.color = Color.red;
            yield return new WaitForSeconds(interval);
            txt.color = Color.white;
            yield return new WaitForSeconds(interval);
        }
    }
}
