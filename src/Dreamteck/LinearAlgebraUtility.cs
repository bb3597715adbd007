using UnityEngine;
namespace Dreamteck
{
    public static class LinearAlgebraUtility
    {
        /// <summary>
        /// Projects a point on a line and clamps is at the beginning and end of the line segment
        /// </summary>
        /// <param name="fromPoint">Starting point of the line segment</param>
        /// <param name="toPoint">Ending point of the line segment</param>
        /// <param name="project">Point to project on the line segment</param>
        /// <returns></returns>
        public static Vector3 ProjectOnLine(Vector3 fromPoint, Vector3 toPoint, Vector3 project)
        {
            Vector3 projected = Vector3.Project(project - fromPoint, toPoint - fromPoint) + fromPoint;
            Vector3 targetLine = toPoint - fromPoint;
            Vector3 fromPointToProjected = projected - fromPoint;
            if (Vector3.Dot(fromPointToProjected, targetLine) > 0)
            {
                if (fromPointToProjected.sqrMagnitude <= targetLine.sqrMagnitude)
                {
                    return projected;
                }
                else
                {
                    return toPoint;
                }
            }
            return fromPoint;
        }

        public static float InverseLerp(Vector3 a, Vector3 b, Vector3 value)
        {
            Vector3 AB = b - a;
            return Vector3.Dot(value - a, AB) / Vector3.Dot(AB, AB);
        }
    }
}
