/*
 * Moves an eye toward the mouse, within an elliptical limit around its rest position. Update
 * converts the mouse position into the parent's local space and clamps the offset. FixedUpdate
 * steps the eye toward that target, or back to rest while the mouse is inside a fixed world-space
 * rectangle.
 */
using UnityEngine;

public class EyeFollowWithLimit : MonoBehaviour
{
    public Camera _cam;

    public float _spd = 5f; // скорость движения глаза

    // Ограничения смещения глаза (в единицах локальных координат)
    public float maxOffsetX = 0.05f;
    public float maxOffsetY = 0.03f;

    private Vector3 _targetPos = Vector3.zero;
    private Vector3 _initialLocalPos;

    private Vector3 _LookAtPlayerPos;

    private Vector3 rawMousePos;
    void Start()
    {
        _LookAtPlayerPos = transform.localPosition;
        _initialLocalPos = transform.localPosition; // сохраняем исходное положение глаза
        _targetPos = _initialLocalPos;
    }

    void Update()
    {
        rawMousePos = _cam.ScreenToWorldPoint(Input.mousePosition);
        rawMousePos.z = _initialLocalPos.z;

        _targetPos = transform.parent.InverseTransformPoint(rawMousePos);

        Vector2 offset = new Vector2(_targetPos.x - _initialLocalPos.x, _targetPos.y - _initialLocalPos.y);

        // A value above 1 means the point is outside the ellipse. Offset (0.1, 0) with maxOffsetX
        // 0.05 gives 4, and dividing by sqrt(4) = 2 puts it on the edge at 0.05.
        float ellipseVal = (offset.x * offset.x) / (maxOffsetX * maxOffsetX) + (offset.y * offset.y) / (maxOffsetY * maxOffsetY);
        if (ellipseVal > 1f)
        {
            offset /= Mathf.Sqrt(ellipseVal);
            _targetPos.x = _initialLocalPos.x + offset.x;
            _targetPos.y = _initialLocalPos.y + offset.y;
        }

        _targetPos.z = _initialLocalPos.z;
    }
    /// <summary>
    /// Inside FixedUpdate, Time.deltaTime returns the fixed step, so _spd is in local units per
    /// second.
    /// </summary>
    private void FixedUpdate()
    {
        // The rectangle, x 2.15 to 5.05 and y -1.15 to 1.85, is in world units from the camera
        // conversion.
        if(!(rawMousePos.x >= 2.15f && rawMousePos.x <= 5.05f && 
            rawMousePos.y >= -1.15f && rawMousePos.y <= 1.85f))
        {
            Vector3 newPos2 = Vector3.MoveTowards(transform.localPosition, _targetPos, _spd * Time.deltaTime);
            transform.localPosition = newPos2;
        }
        else
        {
            Vector3 newPos = Vector3.MoveTowards(transform.localPosition, _LookAtPlayerPos, _spd * Time.deltaTime);
            transform.localPosition = newPos;
        }
        
    }
}
