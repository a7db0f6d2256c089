// Stand-in for Unity: the mouse and touches that the host sets, the camera's screen-to-world rule,
// and the pointer events they raise (OnMouseDown/Drag/Up on colliders, pointer handlers on UI).
using System.Collections.Generic;
using System.Linq;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; internal set; }
        public Vector2 position { get; internal set; }
        public TouchPhase phase { get; internal set; }
    }

    public static class Input
    {
        static readonly List<Touch> touches = new List<Touch>();
        static bool held, pressedThisFrame, releasedThisFrame;
        static GameObject mouseTarget, pointerTarget;

        public static Vector3 mousePosition { get; private set; }
        public static int touchCount => touches.Count;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetMouseButtonDown(int button) => button == 0 && pressedThisFrame;
        public static bool GetMouseButtonUp(int button) => button == 0 && releasedThisFrame;

        /// <summary>Host: presses or releases mouse button 0 at a screen point.</summary>
        public static void SetMouse(bool down, Vector2 position)
        {
            mousePosition = position;
            if (down == held) return;
            held = down;
            pressedThisFrame |= down;
            releasedThisFrame |= !down;
        }

        /// <summary>Host: one finger; it also drives the mouse, as on a phone.</summary>
        public static void SetTouch(TouchPhase phase, Vector2 position)
        {
            touches.Clear();
            touches.Add(new Touch { fingerId = 0, position = position, phase = phase });
            if (phase == TouchPhase.Began) SetMouse(true, position);
            else if (phase == TouchPhase.Ended || phase == TouchPhase.Canceled) SetMouse(false, position);
            else mousePosition = position;
        }

        internal static void EndFrame()
        {
            pressedThisFrame = releasedThisFrame = false;
            for (int i = touches.Count - 1; i >= 0; i--)
            {
                Touch t = touches[i];
                if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) touches.RemoveAt(i);
                else touches[i] = new Touch { fingerId = t.fingerId, position = t.position, phase = TouchPhase.Stationary };
            }
        }

        /// <summary>Before Update, as Unity: the mouse messages to the collider under the pointer and UI pointer events.</summary>
        internal static void SendPointerEvents()
        {
            if (pressedThisFrame)
            {
                pointerTarget = UIUnderPointer();
                var data = new PointerEventData { position = mousePosition, pointerEnter = pointerTarget };
                ExecuteEvents.Execute<IPointerDownHandler>(pointerTarget, h => h.OnPointerDown(data));
                mouseTarget = ColliderUnderPointer();
                Engine.Send(mouseTarget, "OnMouseDown", null);
            }
            else if (held && mouseTarget != null) Engine.Send(mouseTarget, "OnMouseDrag", null);

            if (releasedThisFrame)
            {
                Engine.Send(mouseTarget, "OnMouseUp", null);
                mouseTarget = null;
                GameObject over = UIUnderPointer();
                var data = new PointerEventData { position = mousePosition, pointerEnter = over };
                ExecuteEvents.Execute<IPointerUpHandler>(pointerTarget, h => h.OnPointerUp(data));
                if (over != null && over == pointerTarget)
                    ExecuteEvents.Execute<IPointerClickHandler>(pointerTarget, h => h.OnPointerClick(data));
                pointerTarget = null;
            }
        }

        /// <summary>The topmost (last drawn) UI graphic whose rectangle holds the pointer.</summary>
        static GameObject UIUnderPointer() =>
            Engine.SceneObjects().LastOrDefault(g => g.activeInHierarchy && g.transform is RectTransform rt && rt.Contains(mousePosition)
                && g.GetComponent<UI.Graphic>() is UI.Graphic graphic && graphic.enabled && graphic.raycastTarget && Canvas.Shown(g));

        static GameObject ColliderUnderPointer()
        {
            RaycastHit2D hit2D = Physics2D.Raycast(mousePosition, Vector2.zero);
            if (hit2D) return hit2D.collider.gameObject;
            return Camera.main != null && Physics.Raycast(Camera.main.ScreenPointToRay(mousePosition), out RaycastHit hit) ? hit.collider.gameObject : null;
        }
    }

    /// <summary>
    /// A screen point (x, y) is the world point (x, y), z kept. ScreenPointToRay((x, y)) is a ray
    /// straight down from (x, 1000, y): on a 3D ground, screen x and y name world x and z.
    /// </summary>
    public class Camera : Behaviour
    {
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
        public Vector3 WorldToScreenPoint(Vector3 position) => position;
        public Ray ScreenPointToRay(Vector3 position) => new Ray(new Vector3(position.x, 1000, position.y), Vector3.down);
    }

    /// <summary>A disabled canvas hides, and blocks, everything under it.</summary>
    public class Canvas : Behaviour
    {
        /// <summary>Host: whether every canvas above the object is enabled.</summary>
        public static bool Shown(GameObject g) => g.GetComponentsInParentAll<Canvas>().All(c => c.enabled);
    }

    static class HierarchyExtensions
    {
        internal static IEnumerable<T> GetComponentsInParentAll<T>(this GameObject g)
        {
            for (Transform t = g.transform; t != null; t = t.parent)
                foreach (T c in t.gameObject.GetComponents<T>()) yield return c;
        }
    }
}
