/*
 * Each frame stores in the static DeltaTime the real seconds since the previous Update, ignoring
 * Time.timeScale.
 */
using UnityEngine;

public class TimeWJ : MonoBehaviour
{

    /// <summary>
    /// 上一帧的时间
    /// </summary>
    public float lastTime;
    /// <summary>
    /// 两帧的间隔时间
    /// </summary>
    public static float DeltaTime;
    private void Update()
    {
        DeltaTime = Time.realtimeSinceStartup - lastTime;
        lastTime = Time.realtimeSinceStartup;

    }
}
