using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UI 动画: slides a RectTransform's localPosition. The coroutines run on this object, so a panel
/// may hide while its widgets still move.
/// </summary>
public class UIAnimation : MonoBehaviour
{
    public static UIAnimation Instance;

    /// <summary>
    /// The latest animation of each object: an earlier one's hide does not undo a later show.
    /// </summary>
    Dictionary<RectTransform, int> latest = new Dictionary<RectTransform, int>();
    int count;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Shows the object at once; after delay it moves from 'from' to 'to' over time seconds, and
    /// hide deactivates it at the end.
    /// </summary>
    public void TransfromPosition(RectTransform rect, Vector3 from, Vector3 to, float time, float delay = 0, bool hide = false)
    {
        rect.gameObject.SetActive(true);
        latest[rect] = ++count;
        StartCoroutine(Move(rect, from, to, time, delay, hide, count));
    }

    IEnumerator Move(RectTransform rect, Vector3 from, Vector3 to, float time, float delay, bool hide, int id)
    {
        if (delay > 0)
            yield return new WaitForSeconds(delay);
        rect.localPosition = from;
        float t = 0;
        while (t < time)
        {
            yield return 1f;
            t += Time.deltaTime;
            rect.localPosition = Vector3.Lerp(from, to, t / time);
        }
        if (hide && latest[rect] == id)
            rect.gameObject.SetActive(false);
    }
}
