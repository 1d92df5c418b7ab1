// Stand-in for Unity's UnityEngine.Camera (not the real engine): a pinhole camera at its transform, looking along its forward axis.
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        const float FieldOfView = 60f;

        // Screen pixels (origin bottom left) to a ray from the camera through that point.
        public Ray ScreenPointToRay(Vector3 pos)
        {
            float h = MathF.Tan(FieldOfView * MathF.PI / 360f);
            float aspect = (float)Screen.width / Screen.height;
            float x = (pos.x / Screen.width * 2f - 1f) * h * aspect;
            float y = (pos.y / Screen.height * 2f - 1f) * h;
            return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1f));
        }
    }
}
