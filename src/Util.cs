/*
 * Static math helpers: a half-pi constant and squared vector lengths computed without a square
 * root.
 */
using UnityEngine;
public class Util
{
    public const float PI = Mathf.PI;
    public const float HalfPI = PI / 2f;
 /// <summary>
 /// (3,4,0) and the origin give 25.
 /// </summary>
 static public float VectorSqrMagnitude(Vector3 a, Vector3 b)
 {
  float diffX = a.x - b.x;
  float diffY = a.y - b.y;
  float diffZ = a.z - b.z;
  return diffX * diffX + diffY * diffY + diffZ * diffZ;
 }
 static public float VectorSqrMagnitude(Vector3 a)
 {
  return a.x * a.x + a.y * a.y + a.z * a.z;
 }
}
