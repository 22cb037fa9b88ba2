/*
 * Animates the mesh as waves every frame. The original vertices are cached once. Each vertex's
 * height is rebuilt from a sine of time plus its base coordinates, scaled by scale, and Perlin
 * noise scaled by noiseStrength is added. Normals are then recalculated.
 */
using UnityEngine;

public class WaveEffect : MonoBehaviour {
  Vector3[] baseHeight;
  
  public float scale = 10;
  public float speed = 1;
  public float noiseStrength = 4;
  public float noiseWalk = 1;
  
  // Use this for initialization
  void Start () {
	
  }
  
  // Update is called once per frame
  void Update () {
	  var mesh = GetComponent<MeshFilter>().mesh;
    // Heights are computed from the cached originals, so they never accumulate between frames.
    if (baseHeight == null) baseHeight = mesh.vertices;
 
    var vertices = new Vector3[baseHeight.Length];
    for (int i=0;i<vertices.Length;i++)
    {
      var vertex = baseHeight[i];
      vertex.y = Mathf.Sin(Time.time * speed + baseHeight[i].x + baseHeight[i].y + baseHeight[i].z) * scale;
      vertex.y += Mathf.PerlinNoise(baseHeight[i].x + noiseWalk, baseHeight[i].y + Mathf.Sin(Time.time * 0.1f)) * noiseStrength;
      vertices[i] = vertex;
    }
    mesh.vertices = vertices;
    mesh.RecalculateNormals();
  }
}
