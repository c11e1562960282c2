/*
 * Holds a Vector3 array, a Transform array and a path name, with type codes 0 to 2 matching
 * entries in types.
 */
using UnityEngine;

public class Vector3OrTransformArray
{
	public static readonly string[] types = {"Vector3", "Transform", "Path"};
	
	public static readonly int VECTOR3 = 0;
	public static readonly int TRANSFORM = 1;
	public static readonly int PATH = 2;
	
	public int type = VECTOR3;
	
	/// <summary>
	/// Both arrays start null.
	/// </summary>
	public Vector3[] vec3Array = null;
	public Transform[] transformArray = null;
	public string pathName;
}
