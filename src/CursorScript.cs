using UnityEngine;

public class CursorScript : MonoBehaviour
{
    private Camera _cam;
    private Vector3 _targetPos;
    private Vector3 _initialLocalPos;
    private Vector3 rawMousePos; // Добавлена переменная уровня класса
    private float _spd = 5f;
    public float maxOffsetX = 0.05f; // Максимальное отклонение по X
    public float maxOffsetY = 0.03f; // Максимальное отклонение по Y
    private void Awake()
    {
        _cam = FindFirstObjectByType<Camera>();
    }

    void Start()
    {
        _initialLocalPos = transform.localPosition;
        _targetPos = _initialLocalPos;
    }
    
    void Update()
    {
        // Mouse position to world
        rawMousePos = _cam.ScreenToWorldPoint(Input.mousePosition);
        rawMousePos.z = _initialLocalPos.z;
        
        // Convert mouse pos -> world pos -> local pos
        _targetPos = transform.parent.InverseTransformPoint(rawMousePos);
        
        // Ограничиваем позицию по X и Y
        _targetPos.x = Mathf.Clamp(_targetPos.x, 
            _initialLocalPos.x - maxOffsetX, 
            _initialLocalPos.x + maxOffsetX);
        
        _targetPos.y = Mathf.Clamp(_targetPos.y, 
            _initialLocalPos.y - maxOffsetY, 
            _initialLocalPos.y + maxOffsetY);
        
        // Keep z-axis
        _targetPos.z = _initialLocalPos.z;

        // Smoothly move object in a local space
        Vector3 newLocalPos = Vector3.MoveTowards(
            transform.localPosition,
            _targetPos,
            _spd * Time.deltaTime
        );
        
        transform.localPosition = newLocalPos;
    }
}
