using UnityEngine;

/// <summary>
/// Moves the unit through its CharacterController: moveSpeed along movingDir (turned by the facing
/// set with SetRotation) plus the falling speed fallSpeed (down is positive), which gravity raises. OnMoveDelta
/// gets each frame's movement.
/// </summary>
public class PawnControl : MonoBehaviour
{
    public float moveSpeed = 3f;
    public Vector3 movingDir = Vector3.forward;
    public float gravity = 19.6f;
    public float fallSpeed = 0;     //下落速度, 向下为正
    public bool useGravity = true;
    public bool enablePawnMove = false;     //开跑(Reset)或复活时打开
    public bool isGrounded = false;
    public System.Action<Vector3> OnMoveDelta;

    private float yaw = 0;
    private CharacterController controller = null;

    // 继承的collider就是这个CharacterController
    void Awake()
    {
        controller = GetComponent<CharacterController>();
    }

    void Update()
    {
        if (!enablePawnMove)
            return;

        float dt = Time.deltaTime;
        if (useGravity)
            fallSpeed += gravity * dt;

        double r = yaw * System.Math.PI / 180;
        float c = (float)System.Math.Cos(r);
        float s = (float)System.Math.Sin(r);
        Vector3 dir = new Vector3(movingDir.x * c + movingDir.z * s, movingDir.y, movingDir.z * c - movingDir.x * s);
        Vector3 delta = dir * (moveSpeed * dt) + Vector3.down * (fallSpeed * dt);

        Vector3 before = transform.position;
        controller.Move(delta);
        isGrounded = controller.isGrounded;
        if (isGrounded && useGravity && fallSpeed > 0)
            fallSpeed = 0;

        if (OnMoveDelta != null)
            OnMoveDelta(transform.position - before);
    }

    /// <summary>
    /// Back to the defaults of a fresh run, moving.
    /// </summary>
    public void Reset()
    {
        moveSpeed = 3f;
        movingDir = Vector3.forward;
        gravity = 19.6f;
        fallSpeed = 0;
        useGravity = true;
        SetRotation(0, false);
        enablePawnMove = true;
    }

    public void Stop()
    {
        enablePawnMove = false;
        fallSpeed = 0;
    }

    public void MoveDefault(float speed = 3f)
    {
        moveSpeed = speed;
    }

    /// <summary>
    /// Turns the unit to face yaw (degrees about y); movement follows the facing.
    /// </summary>
    public void SetRotation(float yaw, bool smooth)
    {
        this.yaw = yaw;
        transform.rotation = Quaternion.Euler(new Vector3(0, yaw, 0));
    }
}
