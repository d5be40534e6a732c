using UnityEngine;

/// <summary>
/// A part of the car's body: a contact with it counts as one with its car, the CarItem on its
/// parent unless set.
/// </summary>
public class CarPartItem : MonoBehaviour
{
    public CarItem car;

    void Awake()
    {
        if (car == null && transform.parent != null)
        {
            car = transform.parent.GetComponent<CarItem>();
        }
    }
}
