using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Play
{
    /// <summary>Does the engine's part: registers the scene builders, runs the player loop and plays the typed commands.</summary>
    public class Player
    {
        readonly TextWriter output;

        public Player(TextWriter output)
        {
            this.output = output;
        }

        /// <summary>A fresh start of the game: the engine is cleared, the prefs file is read again and scene 0 is built.</summary>
        public void Start()
        {
            PlayerLoop.Reset();
            PlayerPrefs.Reload();
            SceneManager.Register(0, () => { Scene0.Build(); output.WriteLine("[scene 0 loaded]"); });
            SceneManager.Register(1, () => { Scene1.Build(); output.WriteLine("[scene 1 loaded]"); });
            SceneManager.Load(0);
        }

        static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

        /// <summary>Plays one command line; unknown commands are reported.</summary>
        public void Execute(string line)
        {
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#")) return;
            switch (words[0])
            {
                case "wait":
                    PlayerLoop.Run(Number(words[1]));
                    break;
                case "tap":
                    Tap(words[1], words.Length > 2 ? words[2] : null);
                    PlayerLoop.Frame();
                    break;
                case "drag":
                    Drag(new Vector2(Number(words[1]), Number(words[2])), new Vector2(Number(words[3]), Number(words[4])), words.Length > 5 ? words[5] : null);
                    break;
                case "point":
                    Point(words[1]);
                    break;
                case "key":
                    Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
                    PlayerLoop.Frame();
                    break;
                case "show":
                    Show();
                    break;
                case "prefs":
                    foreach (string entry in PlayerPrefs.Dump()) output.WriteLine(entry);
                    break;
                case "quit":
                    PlayerPrefs.Save();
                    PlayerLoop.Stop();
                    break;
                default:
                    output.WriteLine("unknown command: " + line);
                    break;
            }
        }

        /// <summary>
        /// Presses the shown button wired to Type.Method, as its onClick would. Only the Android side's messages to the
        /// GameObject "UICommunicator" (video rewards, pause, continue) are delivered with no button.
        /// </summary>
        void Tap(string target, string argument)
        {
            int dot = target.LastIndexOf('.');
            string typeName = target.Substring(0, dot), method = target.Substring(dot + 1);
            if (TapButton(typeName, method, target, argument)) return;
            GameObject communicator = typeName == "UICommunicator" ? GameObject.Find("UICommunicator") : null;
            if (communicator == null)
            {
                output.WriteLine("nothing to tap: " + target);
                return;
            }
            communicator.SendMessage(method, argument, SendMessageOptions.RequireReceiver);
        }

        const int DragFrames = 20;

        /// <summary>
        /// A touch (and the mouse) that begins at from, moves to to over some frames and ends there. With a path, it
        /// begins on that UI object: pointer down and up go up its parents, and the drag to the first that handles it.
        /// </summary>
        void Drag(Vector2 from, Vector2 to, string path = null)
        {
            GameObject target = path == null ? null : GameObject.Find(path);
            if (path != null && target == null)
            {
                output.WriteLine("nothing at " + path);
                return;
            }
            var data = new PointerEventData(EventSystem.current) { position = from, pressPosition = from };
            data.pointerCurrentRaycast = new RaycastResult { gameObject = target };
            GameObject dragged = ExecuteEvents.GetEventHandler<IDragHandler>(target), pressed = null;
            EventSystem.pointerOverUI = target != null;
            Vector2 last = from;
            for (int i = 0; i <= DragFrames + 1 && PlayerLoop.running; i++)
            {
                Vector2 at = Vector2.Lerp(from, to, Mathf.Min(i, DragFrames) / (float)DragFrames);
                TouchPhase phase = i == 0 ? TouchPhase.Began : i > DragFrames ? TouchPhase.Ended : TouchPhase.Moved;
                Input.SetTouches(new Touch { fingerId = 0, position = at, deltaPosition = at - last, phase = phase, tapCount = 1 });
                Input.SetMouse(at, phase != TouchPhase.Ended);
                data.delta = at - last;
                data.position = at;
                if (target != null && i == 0) pressed = ExecuteEvents.ExecuteHierarchy(target, data, ExecuteEvents.pointerDownHandler);
                if (target != null && i == 1) ExecuteEvents.Execute(dragged, data, ExecuteEvents.beginDragHandler);
                if (target != null && i > 0 && i <= DragFrames) ExecuteEvents.Execute(dragged, data, ExecuteEvents.dragHandler);
                if (target != null && i > DragFrames)
                {
                    ExecuteEvents.Execute(dragged, data, ExecuteEvents.endDragHandler);
                    ExecuteEvents.ExecuteHierarchy(pressed ?? target, data, ExecuteEvents.pointerUpHandler);
                }
                last = at;
                PlayerLoop.Frame();
            }
            Input.SetTouches();
            PlayerLoop.Frame();
            EventSystem.pointerOverUI = false;
        }

        /// <summary>Pointer down, up and click on the scene object at path, sent up its parents as the event system would.</summary>
        void Point(string path)
        {
            GameObject target = GameObject.Find(path);
            if (target == null)
            {
                output.WriteLine("nothing at " + path);
                return;
            }
            var data = new PointerEventData(EventSystem.current) { position = new Vector2(Screen.width / 2f, Screen.height / 2f) };
            data.pointerCurrentRaycast = new RaycastResult { gameObject = target };
            EventSystem.pointerOverUI = true;
            Input.SetMouse(data.position, true);
            GameObject pressed = ExecuteEvents.ExecuteHierarchy(target, data, ExecuteEvents.pointerDownHandler);
            PlayerLoop.Frame();
            Input.SetMouse(data.position, false);
            ExecuteEvents.ExecuteHierarchy(pressed ?? target, data, ExecuteEvents.pointerUpHandler);
            ExecuteEvents.ExecuteHierarchy(target, data, ExecuteEvents.pointerClickHandler);
            PlayerLoop.Frame();
            EventSystem.pointerOverUI = false;
        }

        /// <summary>
        /// Where the scene wires a Button to the method, the tap goes through it: only an active, interactable button
        /// whose graphic takes the pointer, and that no panel drawn over it covers, is pressed. Returns false when no
        /// button is wired to the method.
        /// </summary>
        bool TapButton(string typeName, string method, string target, string argument)
        {
            bool wired = false;
            foreach (Button button in UnityEngine.Object.FindObjectsOfType<Button>(true))
                for (int i = 0; i < button.onClick.GetPersistentEventCount(); i++)
                {
                    UnityEngine.Object owner = button.onClick.GetPersistentTarget(i);
                    if (owner == null || owner.GetType().Name != typeName || button.onClick.GetPersistentMethodName(i) != method) continue;
                    wired = true;
                    object fixedArgument = button.onClick.GetPersistentArgument(i);
                    if (argument != null && fixedArgument != null && !string.Equals(Convert.ToString(fixedArgument, CultureInfo.InvariantCulture), argument, StringComparison.OrdinalIgnoreCase)) continue;
                    if (!button.isActiveAndEnabled || button.targetGraphic != null && !button.targetGraphic.raycastTarget || Covered(button.transform)) continue;
                    try { if (button.Press()) return true; }
                    catch (Exception e) { PlayerLoop.Report(e is TargetInvocationException t ? t.InnerException : e); return true; }
                }
            if (wired) output.WriteLine("can't tap " + target + " now");
            return wired;
        }

        /// <summary>
        /// Whether a panel of the canvas drawn after the object's panel is shown with a background that takes the pointer,
        /// as Unity's raycast would meet it first.
        /// </summary>
        static bool Covered(Transform t)
        {
            while (t.parent != null && t.parent.GetComponent<Canvas>() == null) t = t.parent;
            if (t.parent == null) return false;
            bool over = false;
            foreach (Transform panel in t.parent)
            {
                if (over && panel.gameObject.activeSelf && panel.GetComponent<Image>() is Image back && back.raycastTarget) return true;
                over |= panel == t;
            }
            return false;
        }

        /// <summary>Prints the screen: each active panel under the canvas and the text of each active Text in it.</summary>
        void Show()
        {
            GameObject canvas = GameObject.Find("Canvas");
            if (canvas == null) return;
            foreach (Transform panel in canvas.transform)
            {
                if (!panel.gameObject.activeSelf) continue;
                output.WriteLine("[" + panel.name + "]");
                foreach (Text text in panel.GetComponentsInChildren<Text>())
                    if (text.text.Length > 0) output.WriteLine("  " + text.name + ": " + text.text);
                foreach (Image bar in panel.GetComponentsInChildren<Image>())
                    if (bar.name.StartsWith("progress")) output.WriteLine("  " + bar.name + ": " + Mathf.RoundToInt(bar.fillAmount * 100) + "%");
            }
            if (GUI.lastLabel != null) output.WriteLine("[OnGUI] " + GUI.lastLabel);
            // The field: where each fighter's head and each falling gift is on the screen, and the fighters' health.
            foreach (StickMan man in UnityEngine.Object.FindObjectsOfType<StickMan>())
                output.WriteLine("[" + man.name + "] head at " + OnScreen(man.bodyPart[0].transform.position) + FormattableString.Invariant($", hp {man.curHp:0.#}/{man.hp:0.#}"));
            foreach (GiftNoel gift in UnityEngine.Object.FindObjectsOfType<GiftNoel>())
                output.WriteLine("[" + gift.name + "] at " + OnScreen(gift.transform.position));
        }

        static string OnScreen(Vector3 world)
        {
            Camera camera = Camera.main;
            Vector3 p = (world - camera.transform.position) * (Screen.height / 2f / camera.orthographicSize);
            return FormattableString.Invariant($"{Screen.width / 2f + p.x:0},{Screen.height / 2f + p.y:0} px");
        }
    }
}
