// Stand-in for Unity's Camera (the engine is not on this machine): holds its settings and converts
// between screen, viewport and world points for an orthographic camera looking down the z axis (the
// camera's rotation is not applied; a 2D game keeps it at identity). Nothing is drawn.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>The first enabled camera, on a live active object, tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType<Camera>())
                    if (c.enabled && c.CompareTag("MainCamera"))
                        return c;
                return null;
            }
        }

        public float orthographicSize { get; set; } = 5f;
        public float aspect => (float)Screen.width / Screen.height;

        public Vector3 ScreenToViewportPoint(Vector3 position) => new Vector3(position.x / Screen.width, position.y / Screen.height, position.z);

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            float height = 2f * orthographicSize;
            return new Vector3(c.x + (position.x - 0.5f) * height * aspect, c.y + (position.y - 0.5f) * height, c.z + position.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position) => ViewportToWorldPoint(ScreenToViewportPoint(position));

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            float height = 2f * orthographicSize;
            return new Vector3(((position.x - c.x) / (height * aspect) + 0.5f) * Screen.width,
                ((position.y - c.y) / height + 0.5f) * Screen.height, position.z - c.z);
        }
    }
}
