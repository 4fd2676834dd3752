using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 车辆管理: the cars by id and the current car, which is saved.
/// </summary>
public class CarManager
{
    public static readonly CarManager Instance = new CarManager();

    /// <summary>
    /// Index is the car id.
    /// </summary>
    public List<Car> cars = new List<Car>(GameData.cars);

    /// <summary>
    /// The colour on show in the garage; it becomes the car's colour only when the paint is paid.
    /// </summary>
    public Color currentColor;

    public Car currentCar
    {
        get { return cars[PlayerPrefs.GetInt("CurrentCar", 0)]; }
        set { PlayerPrefs.SetInt("CurrentCar", value.id); }
    }

    /// <summary>
    /// Makes the next car current, the first after the last, and returns it.
    /// </summary>
    public Car GetNextCar()
    {
        currentCar = cars[(currentCar.id + 1) % cars.Count];
        return currentCar;
    }

    /// <summary>
    /// Makes the previous car current, the last before the first, and returns it.
    /// </summary>
    public Car GetPreCar()
    {
        currentCar = cars[(currentCar.id + cars.Count - 1) % cars.Count];
        return currentCar;
    }
}
