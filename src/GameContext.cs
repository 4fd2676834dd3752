using UnityEngine;

/// <summary>
/// Holds the car models, one per car id.
/// </summary>
public class GameContext : MonoBehaviour
{
    public static GameContext gameContext;

    public GameObject[] prefabs;

    void Awake()
    {
        gameContext = this;
    }
}
