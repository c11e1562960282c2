/// <summary>
/// Holds a Vector3, a Transform and an int type; VECTOR3 and TRANSFORM equal their names' indices
/// in types.
/// </summary>
public class Vector3OrTransform
{
	public static readonly string[] types = {"Vector3", "Transform"};
	
	public static readonly int VECTOR3 = 0;
	public static readonly int TRANSFORM = 1;
	
	public int type = VECTOR3;
	
	public UnityEngine.Vector3 vec3 = new UnityEngine.Vector3();
	public UnityEngine.Transform transform = null;
}
