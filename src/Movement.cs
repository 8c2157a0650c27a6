/*
 * Moves a Rigidbody2D character with the Horizontal and Vertical input axes. Update reads the raw
 * axes and FixedUpdate applies them with MovePosition. When _4Moves is set, movement is free in
 * two dimensions; otherwise it runs along x only, and the sprite is flipped by negating the x
 * scale to face the direction of travel. _IsCanMoving blocks both movement and the walk animation,
 * and Steps plays a footstep clip.
 */
using UnityEngine;

public class Movement : MonoBehaviour
{
    // задаем скорость перемещения
    public float _speed = 1f;
    // аниматор
    private Animator anim;
    // компонент твердого тела
    private Rigidbody2D rb;
    // флипует спрайт в одну из сторон
    private bool _isFlip;
    // определяет направление движения
    private Vector2 _direction;

    private float _horizontalMove;
    public bool _4Moves;
    public bool _IsCanMoving = true;
    public AudioClip[] _playerSounds;
    public AudioSource _steps;

    void Start()
    {
        // получаем аниматор
        anim = GetComponent<Animator>();
        // получаем твердое тело
        rb = GetComponent<Rigidbody2D>();
    }

    void Update()
    {
        // определяем направление движение взяв данные с кнопок передвижения
        _direction.x = Input.GetAxisRaw("Horizontal");
        // Raw axes give -1, 0 or 1 with no smoothing.
        _direction.y = Input.GetAxisRaw("Vertical");
    }
    private void FixedUpdate()
    {
        if (_IsCanMoving)
        {
            if (_4Moves == true)
            {
            // Inside FixedUpdate, Time.deltaTime returns the fixed step; the direction is not
            // normalized, so a diagonal (1,1) moves about 1.41 times _speed.
            rb.MovePosition(rb.position + _direction * _speed * Time.deltaTime);
            }
            else
            {
            // _isFlip true means the x scale is currently negated; moving right while flipped, or
            // left while not flipped, toggles it, and zero input keeps the current facing.
            _horizontalMove = _direction.x;
            Vector2 _directionMoveX= new Vector2(_horizontalMove, 0);
            rb.MovePosition(rb.position + _directionMoveX * _speed * Time.deltaTime);
            // проверяем не нажаты ли кнопки перемещения влево или вправо
            // и переворачиваем спрайт в ту или иную сторону
            if (_horizontalMove > 0 && _isFlip)
            {
                Flip();
            }
            else if (_horizontalMove < 0 && !_isFlip)
            {
                Flip();
            }
            }
        }
        else
        {
            _horizontalMove = 0;
        }
        // проверяем не нажаты ли кнопки перемещения влево или вправо и запускаем соответствующую анимацию
        if (anim != null)
        {

            // Reads the axes directly, so in x-only mode vertical input still starts the walk
            // animation even though the body does not move.
            if ((Input.GetAxisRaw("Horizontal") != 0 || Input.GetAxisRaw("Vertical") != 0) && _IsCanMoving == true)
            {
                anim.SetBool("gotowalk", true);
            }
            else
            {
                anim.SetBool("gotowalk", false);
            }
        }
    }

    // метод для переворота снринта по x
    private void Flip()
    {
        _isFlip = !_isFlip;
        Vector3 scaler = transform.localScale;
        scaler.x *= -1;
        transform.localScale = scaler;
    }

    public void Steps() 
    {
        // _playerSounds needs at least one clip, since only the first one is ever played.
        _steps.clip = _playerSounds[0];
        _steps.Play();
    }
}
