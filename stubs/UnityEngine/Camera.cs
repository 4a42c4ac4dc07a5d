// Stand-in for UnityEngine.Screen and Camera: an orthographic camera maps screen points to the world.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
    }

    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5f;

        public static Camera main
        {
            get
            {
                foreach (GameObject g in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera c = g.GetComponent<Camera>();
                    if (c != null && c.enabled)
                    {
                        return c;
                    }
                }
                return null;
            }
        }

        public float aspect => (float)Screen.width / Screen.height;

        /// <summary>
        /// Ignores the orthographic flag and always maps orthographically, whereas Unity projects
        /// perspective cameras differently.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            float h = orthographicSize;
            return new Vector3(c.x + (p.x / Screen.width * 2f - 1f) * h * aspect, c.y + (p.y / Screen.height * 2f - 1f) * h, c.z + p.z);
        }
    }
}
