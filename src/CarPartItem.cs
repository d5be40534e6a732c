using UnityEngine;

/// <summary>
/// 车体部件: a contact with it counts as one with its car, the CarItem on its parent unless set.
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
