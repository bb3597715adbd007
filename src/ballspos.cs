/*
 * On start, spawns a copy of ball at each vertex of the mesh, moved slightly up, and writes the
 * moved vertices back into the mesh.
 */
using UnityEngine;

public class ballspos : MonoBehaviour
{
    public GameObject ball;
    public Mesh mesh;
    public Vector3[] vertices;
    void Start()
    {
        vertices = mesh.vertices;
        Debug.Log(vertices.Length);
        for (int i = 0; i < vertices.Length; i++)
        {
            // The vertex moves up by one frame's deltaTime, and Instantiate uses the result as a
            // world position.
            vertices[i] += Vector3.up * Time.deltaTime;
            Instantiate(ball, vertices[i], Quaternion.identity);
        }
        mesh.vertices = vertices;
        mesh.RecalculateBounds();
    }

}
