/*
 * Shows Unity log messages in an on-screen GUI window across the top quarter of the screen. Awake
 * hooks HandleLog into Unity's log callback; HandleLog appends every message to the logs list and
 * reopens a closed window on errors or exceptions. OnGUI draws the window on each GUI pass, with
 * the entries above a toolbar that clears them, closes the window or collapses repeats. The list
 * keeps every entry until Clear is pressed.
 */
using System.Collections.Generic;
using UnityEngine;
namespace ShopOL
{
    public class LogToScreen : MonoBehaviour
    {
        struct Log
        {
            public string message;
            public string stackTrace;
            public LogType type;
        }
        /// <summary>
        /// Static, so all instances share one window rect; Awake resizes it to the current screen.
        /// </summary>
        private static Rect windowRect = new Rect(0, 0, Screen.width, Screen.height / 4);
        /// <summary>
        /// Holds an entry for each of the five log types, so the color lookup in DrawLogsList finds
        /// every type HandleLog can receive.
        /// </summary>
        Dictionary<LogType, Color> logTypeColors = new Dictionary<LogType, Color>()
        {
            {LogType.Assert,Color.white},
            {LogType.Error,Color.red},
            {LogType.Exception,Color.red},
            {LogType.Log,Color.white},
            {LogType.Warning,Color.yellow},
        };

        List<Log> logs = new List<Log>();
        private Vector2 scrollPosition;
        private static readonly GUIContent clearLabel = new GUIContent("Clear", "Clear the contents of the console.");
        private static readonly GUIContent collapseLabel = new GUIContent("Collapse", "Hide repeated messages.");
        private static readonly GUIContent closeLabel = new GUIContent("Close", "Hide Consolo.");
        /// <summary>
        /// 是否收缩信息
        /// </summary>
        private bool collapse;
        public bool m_DrawWindow = true;


        private void Awake()
        {
            Application.RegisterLogCallback(HandleLog);
            windowRect = new Rect(0, 0, Screen.width, Screen.height / 4);
        }

        private void OnDestroy()
        {
            // The handler goes with the console, so a destroyed one no longer collects logs.
            Application.RegisterLogCallback(null);
        }

        private void OnGUI()
        {
            // These settings change the shared GUI skin on every GUI pass, so they also affect any
            // other OnGUI drawing in the scene.
            GUI.skin.label.fontSize = 30;
            GUI.skin.toggle.fontSize = GUI.skin.button.fontSize = 40;
            GUI.skin.verticalScrollbar.fixedWidth = GUI.skin.horizontalScrollbar.fixedHeight = 50;
            GUI.skin.verticalScrollbarThumb.fixedWidth = GUI.skin.horizontalScrollbarThumb.fixedHeight = 50;
            GUI.skin.toggle.fixedWidth = 200;
            if (m_DrawWindow)
            {
                windowRect = GUILayout.Window(1, windowRect, DrawConsoleWindow, "Console");
            }
        }

        private void DrawConsoleWindow(int windowID)
        {
            DrawLogsList();
            DrawToolbar();
        }

        /// <summary>
        /// 画出log列表
        /// </summary>
        void DrawLogsList()
        {
            scrollPosition = GUILayout.BeginScrollView(scrollPosition);
            for (int i = 0; i < logs.Count; i++)
            {
                Log log = logs[i];
                // Collapse hides an entry only when its message equals the one just before it, so
                // A, A, B, A shows as A, B, A; the log type is not compared.
                if (collapse && i > 0)
                {
                    string message = logs[i - 1].message;
                    if (log.message == message)
                    {
                        continue;
                    }
                }
                //根据日志类型选择颜色
                GUI.skin.label.normal.textColor = logTypeColors[log.type];
                //绘制log
                if (log.type == LogType.Error)
                {
                    // Only Error entries add the stack trace below the message; Exception entries
                    // and the other types show the message alone.
                    GUILayout.Label(log.message + "\n" + log.stackTrace);
                    continue;
                }
                GUILayout.Label(log.message);
            }
            GUILayout.EndScrollView();
        }

        /// <summary>
        /// 画出控制按钮
        /// </summary>
        void DrawToolbar()
        {
            GUILayout.BeginHorizontal();

            //清空按钮
            if (GUILayout.Button(clearLabel))
            {
                logs.Clear();
            }
            //关闭按钮
            if (GUILayout.Button(closeLabel))
            {
                // Closing only stops drawing; HandleLog keeps recording messages while the window
                // is hidden.
                m_DrawWindow = false;
            }
            //收缩按钮
            collapse = GUILayout.Toggle(collapse, collapseLabel);
            GUILayout.EndHorizontal();
        }

        
        /// <summary>
        /// 处理log
        /// </summary>
        void HandleLog(string message, string stackTrace, LogType type)
        {
            // While the window is closed, an Error or Exception reopens it and other types leave
            // it closed; while it is open this check is skipped, so nothing here closes it.
            if (!m_DrawWindow)
            {
                m_DrawWindow = (type == LogType.Exception || type == LogType.Error);
            }
            logs.Add(new Log
            {
                message = message,
                stackTrace = stackTrace,
                type = type,
            });

        }
    }

}
