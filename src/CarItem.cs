using UnityEngine;

/// <summary>
/// The car: drives along its forward at its speed once set off, wins on touching the level's end and
/// dies on traps. Restart puts it back where it started.
/// </summary>
public class CarItem : MonoBehaviour
{
    public float speed = 3;

    private float orgSpeed;
    private Vector3 orgPos;
    private Vector3 orgAngle;
    private Rigidbody rig;
    private bool isMove;
    private bool isDie;

    void Start()
    {
        rig = GetComponent<Rigidbody>();
        orgSpeed = speed;
        orgPos = transform.position;
        orgAngle = transform.eulerAngles;
    }

    public void Move()
    {
        isMove = true;
    }

    /// <summary>
    /// Only the ground speed is driven, so pushes up or down (water) still act.
    /// </summary>
    void FixedUpdate()
    {
        if (!isMove || isDie)
        {
            return;
        }
        Vector3 velocity = transform.forward * speed;
        velocity.y = rig.velocity.y;
        rig.velocity = velocity;
    }

    public void OnSpeedChange(int _speed)
    {
        speed = _speed;
    }

    public void OnDie()
    {
        if (isDie)
        {
            return;
        }
        isDie = true;
        rig.velocity = Vector3.zero;
        DrawLineMode.Instance.OnCarDie();
    }

    void OnTriggerEnter(Collider other)
    {
        if (!isDie && other.gameObject == DrawLineMode.Instance.objEnd)
        {
            isMove = false;
            rig.velocity = Vector3.zero;
            DrawLineMode.Instance.OnCarArrive();
        }
    }

    public void ResetCar()
    {
        isMove = false;
        isDie = false;
        speed = orgSpeed;
        transform.position = orgPos;
        transform.eulerAngles = orgAngle;
        rig.velocity = Vector3.zero;
        rig.angularVelocity = Vector3.zero;
    }
}
