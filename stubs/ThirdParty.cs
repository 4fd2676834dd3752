// Stand-ins for third-party packages the game scripts use (a tween library, a PlayerPrefs extension, a car-physics asset): plain replacements so the scripts build and run without them; not the real packages.
using System.Globalization;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>Stand-in for the tween library: the scripts only name its namespace in a using.</summary>
    public static class DOTween { }
}

namespace PreviewLabs
{
    /// <summary>Stand-in for a PlayerPrefs extension storing colours: kept through UnityEngine.PlayerPrefs as the string "r;g;b;a" (invariant culture).</summary>
    public static class PlayerPrefs
    {
        public static void SetColor(string key, Color c) =>
            UnityEngine.PlayerPrefs.SetString(key, string.Join(";",
                c.r.ToString(CultureInfo.InvariantCulture), c.g.ToString(CultureInfo.InvariantCulture),
                c.b.ToString(CultureInfo.InvariantCulture), c.a.ToString(CultureInfo.InvariantCulture)));

        public static Color GetColor(string key, Color defaultValue)
        {
            string[] parts = UnityEngine.PlayerPrefs.GetString(key, "").Split(';');
            var v = new float[4];
            if (parts.Length != 4) return defaultValue;
            for (int i = 0; i < 4; i++)
                if (!float.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out v[i])) return defaultValue;
            return new Color(v[0], v[1], v[2], v[3]);
        }
    }
}

/// <summary>Stand-in for the car-physics asset's camera: only its mode is kept.</summary>
public class RCC_Camera : MonoBehaviour
{
    public enum CameraMode { TPS, FPS, WHEEL }

    public static RCC_Camera Instance;
    public CameraMode cameraMode;

    void Awake() { Instance = this; }
}

/// <summary>Stand-in for the car-physics asset's AI driver: does nothing.</summary>
public class RCC_AICarController : MonoBehaviour { }

/// <summary>
/// Stand-in for the car-physics asset's player car controller: a one-dimensional speed model
/// driven by the game's inputs (km/h, negative while moving backwards). Nothing moves while its
/// Rigidbody is kinematic.
/// </summary>
public class RCC_CarControllerV3 : MonoBehaviour
{
    public float maxspeed = 200f;
    public float engineTorque = 3000f;
    public float brakeTorque = 3000f;
    public float steerInput;
    public float brakeInput;
    public float handbrakeInput;
    public float speed;
    public AudioSource engineSoundOn;

    void Awake()
    {
        engineSoundOn = gameObject.AddComponent<AudioSource>();
        engineSoundOn.loop = true;
        engineSoundOn.Play();
    }

    void Update()
    {
        var body = GetComponent<Rigidbody>();
        if (body != null && body.isKinematic) return;
        float dt = Time.deltaTime;
        if (brakeInput > 0f)
        {
            // Brakes down to 0, then (brake still held) reverses down to -30.
            if (speed > 0f) speed = Mathf.Max(0f, speed - brakeTorque / 50f * dt);
            else speed = Mathf.Max(-30f, speed - engineTorque / 100f * dt);
        }
        else if (handbrakeInput > 0f)
        {
            // A drift: slows toward 0, never past it.
            float slow = brakeTorque / 200f * dt;
            speed = speed > 0f ? Mathf.Max(0f, speed - slow) : Mathf.Min(0f, speed + slow);
        }
        else if (speed < maxspeed)
        {
            speed = Mathf.Min(maxspeed, speed + engineTorque / 100f * dt);
        }
    }
}
