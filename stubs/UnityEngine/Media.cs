// Stand-in for the Unity engine (UnityEngine): the orthographic camera, the canvas, sounds that count
// their plays, and blank sprites.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public int pixelWidth = 480, pixelHeight = 854;

        public static Camera main { get { return Object.FindObjectOfType<Camera>(); } }

        float UnitsPerPixel { get { return 2 * orthographicSize / pixelHeight; } }

        public Vector3 ScreenToWorldPoint(Vector3 point)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (point.x - pixelWidth / 2f) * UnitsPerPixel, c.y + (point.y - pixelHeight / 2f) * UnitsPerPixel, point.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 point)
        {
            Vector3 c = transform.position;
            return new Vector3((point.x - c.x) / UnitsPerPixel + pixelWidth / 2f, (point.y - c.y) / UnitsPerPixel + pixelHeight / 2f, point.z);
        }
    }

    public class Canvas : Behaviour
    {
    }

    public class AudioSource : Behaviour
    {
        public int playCount;

        public void Play() { playCount++; }
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class Sprite : Object
    {
    }
}
