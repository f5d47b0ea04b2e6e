using UnityEngine;

namespace Pelnelin
{
	public static class DalDebug
	{

        public static void LogList(params object[] logList)
        {
            string res = "";
            foreach (var a in logList)
            {
                res += a + ",";
            }
            Debug.Log(res);
        }

        public static void DrawCircle(Vector2 center, float radius, Color color, float time = 0.0f)
        {
            const int cResolution = 30;
            float angle = 360 / cResolution;
            for (var i = 0; i < cResolution; i++)
            {
                var quat = Quaternion.Euler(0, 0, angle * i);
                var quat1 = Quaternion.Euler(0, 0, angle * (i + 1));
                var p0 = center + (Vector2)(quat * Vector2.up).normalized * radius;
                var p1 = center + (Vector2)(quat1 * Vector2.up).normalized * radius;
                Debug.DrawLine(p0, p1, color, time);
            }
        }

        public static void DrawRect(Vector2 center, Vector2 size, Color color, float time = 0)
        {
            size /= 2;
            Vector2[] pts = {   center + new Vector2(-size.x, size.y),
                                center + new Vector2(size.x, size.y),
                                center + new Vector2(size.x, -size.y),
                                center + new Vector2(-size.x, -size.y)};
            for (int i = 0; i < pts.Length; i++)
                Debug.DrawLine(pts[i], pts[(i + 1) % pts.Length], color, time);
        }

        public static void DrawCross(Vector2 center, float radius, Color color, float time = 0.0f)
        {
            var p0 = (Vector2)(Quaternion.Euler(0, 0, 45) * Vector3.up) * radius + center;
            var p1 = (Vector2)(Quaternion.Euler(0, 0, -45) * Vector3.up) * radius + center;
            var p2 = (Vector2)(Quaternion.Euler(0, 0, 45) * Vector3.down) * radius + center;
            var p3 = (Vector2)(Quaternion.Euler(0, 0, -45) * Vector3.down) * radius + center;
            Debug.DrawLine(p0, p2, color, time);
            Debug.DrawLine(p1, p3, color, time);
        }

        public static void GizmosDrawString(string text, Vector3 worldPos, Color? colour = null)
        {
#if UNITY_EDITOR
            UnityEditor.Handles.BeginGUI();

            var restoreColor = GUI.color;

            if (colour.HasValue) GUI.color = colour.Value;
            var view = UnityEditor.SceneView.currentDrawingSceneView;
            Vector3 screenPos = view.camera.WorldToScreenPoint(worldPos);

            if (screenPos.y < 0 || screenPos.y > Screen.height || screenPos.x < 0 || screenPos.x > Screen.width || screenPos.z < 0)
            {
                GUI.color = restoreColor;
                UnityEditor.Handles.EndGUI();
                return;
            }

            Vector2 size = GUI.skin.label.CalcSize(new GUIContent(text));
            GUI.Label(new Rect(screenPos.x - (size.x / 2), -screenPos.y + view.position.height + 4, size.x, size.y), text);
            GUI.color = restoreColor;
            UnityEditor.Handles.EndGUI();
#endif
        }
    }
}
