// Small working replacement for the Dreamteck Splines asset package's SplineFollower: while enabled
// it moves its transform along the path of points that the scene gives it, at its speed, plus
// motion.offset.
using UnityEngine;

namespace Dreamteck.Splines
{
    public class SplineFollower : MonoBehaviour
    {
        public Vector3[] points;
        public float followSpeed;
        public float travelled;
        public Motion motion = new Motion();

        public class Motion { public Vector3 offset; }

        void Update()
        {
            travelled += followSpeed * Time.deltaTime;
            float left = travelled;
            int i = 0;
            while (i < points.Length - 2 && left > Vector3.Distance(points[i], points[i + 1]))
            {
                left -= Vector3.Distance(points[i], points[i + 1]);
                i++;
            }
            Vector3 from = points[i], to = points[i + 1];
            transform.position = from + (to - from) * Mathf.Clamp(left / Vector3.Distance(from, to), 0, 1) + motion.offset;
        }
    }
}
