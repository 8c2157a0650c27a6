/*
 * Replaces the system cursor with a UI cursor inside the in-game monitor. Each frame, while the
 * game-over object is inactive, it checks whether the mouse is over monitorRect. If it is, the
 * system cursor is hidden and virtualCursor moves to the mouse position in monitorRect's local
 * space. Outside the monitor the system cursor comes back and the virtual cursor stays where it
 * was. Once the game-over object is active, the system cursor is always shown.
 */
using UnityEngine;

    [RequireComponent(typeof(Collider2D))] // нужен коллайдер
    public class VirtualCursorController : MonoBehaviour
    {
        [SerializeField] private RectTransform virtualCursor;   // Наш виртуальный курсор
        [SerializeField] private RectTransform monitorRect;     // Область мыши
        [SerializeField] private Camera uiCamera;               // Main
        /// <summary>
        /// Must be assigned, because Update reads it every frame.
        /// </summary>
        [SerializeField] private GameObject _gameover;        

        void Awake()
        {
            if (uiCamera == null)
            {
                uiCamera = Camera.main;
            }
        }

        void Update()
        {
            if (!_gameover.activeSelf)
            {
                // 1. Получаем реальную позицию мыши
                Vector2 realCursorPos = Input.mousePosition;

                // 2. Определяем нужную камеру (если монитор в Screen Space - Overlay, то camera = null)
                Camera cam = null;
                Canvas monitorCanvas = monitorRect.GetComponentInParent<Canvas>();
                if (monitorCanvas != null && monitorCanvas.renderMode != RenderMode.ScreenSpaceOverlay)
                {
                    // Other render modes use the canvas's own camera, or uiCamera if the canvas
                    // has none; Awake sets uiCamera to Camera.main when the Inspector leaves it
                    // empty.
                    cam = monitorCanvas.worldCamera != null ? monitorCanvas.worldCamera : uiCamera;
                }

                // 3. Проверяем, находится ли реальная позиция внутри монитора
                bool isInsideMonitor = RectTransformUtility.RectangleContainsScreenPoint(monitorRect, realCursorPos, cam);

                // 4. На ВНУТРИ рабочего монитора
                Cursor.visible = !isInsideMonitor;
                if (isInsideMonitor)
                {
                    // 5. Переводим позицию мыши в локальные координаты монитора
                    Vector2 localPos;
                    // localPos is measured from monitorRect's pivot, so the virtual cursor lands
                    // under the mouse when it is a child of monitorRect anchored at that pivot.
                    RectTransformUtility.ScreenPointToLocalPointInRectangle(monitorRect, realCursorPos, cam, out localPos);

                    // 6. Перемещаем виртуальный курсор
                    virtualCursor.anchoredPosition = localPos;
                
                }
            }
            else
            {
                Cursor.visible = true;
            }
        }
    }
