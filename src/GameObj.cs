/*
 * Holds a world position, uniform scale and facing angle, and copies position and scale into the
 * attached Transform whenever one is assigned. SetForwardAngle turns the object toward a target
 * point a little each frame, at up to 750 degrees per second. The facing angle is kept in the
 * range 0 to 360, and the Transform's z rotation is set from it.
 */
using UnityEngine;
public class GameObj
{
    private Vector3 _position;
    private float _scale;
    private float _forwardAngle;
    public Transform Transform;
    public SpriteRenderer Sprite;
    public int partIndex;
    public bool isLive;
    public Vector3 Position
    {
        get
        {
            return _position;
        }
        set
        {
            _position = value;
            // Without a Transform the value is still stored, so a GameObj can be positioned before
            // it is given a Transform.
            if (Transform != null)
            {
                Transform.position = _position;
            }
        }
    }
    public float Scale
    {
        get
        {
            return _scale;
        }
        set
        {
            _scale = value;
            if (Transform != null)
            {
                Transform.localScale = Vector3.one * _scale;
            }
        }
    }
    public float ForwardAngle
    {
        get
        {
            return _forwardAngle;
        }
        set
        {
            _forwardAngle = value;
        }
    }
    public GameObj()
    {
        _position = Vector3.zero;
        isLive = true;
    }
    public void SetForwardAngle(Vector3 pos1, Vector3 pos2, bool isPlayer)
    {
        Vector2 direction = pos2 - pos1;
        direction = direction.normalized;
        // Subtracting 90 makes angle 0 point along +y. For example, a direction of (1,0) gives
        // atan2 0, then -90, which mod turns into 270.
        float angle = (Mathf.Atan2(direction.y, direction.x) * Mathf.Rad2Deg) - 90;
        // ForwardAngle is kept in the range 0 to 360, so the target must be wrapped the same way
        // before they are compared.
        if (ForwardAngle != mod(angle, 360))
        {
            float diff = Mathf.DeltaAngle(ForwardAngle, angle);
            // DeltaAngle gives the shortest signed turn, from -180 to 180. The step is capped at
            // 750 * deltaTime, so at deltaTime 0.02 the object turns at most 15 degrees per call,
            // in the sign of diff.
            float gamma = Mathf.Min(Mathf.Abs(diff), 750 * Time.deltaTime) * Mathf.Sign(diff);
            ForwardAngle += gamma;
            ForwardAngle = mod(ForwardAngle, 360);
            // Unlike the setters, this line reads Transform without a null check, so a Transform
            // must be assigned before this method is called.
            Transform.localEulerAngles = new Vector3(0, 0, _forwardAngle);
        }
    }
    protected float mod(float a, float b)
    {
        // A floored modulo, so negative input wraps into the range 0 to b. For example, mod(-90,
        // 360) = -90 - 360 * floor(-0.25) = 270.
        return a - b * Mathf.Floor(a / b);
    }
}
