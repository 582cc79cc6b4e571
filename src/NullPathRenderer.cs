/*
 * A path renderer that draws nothing; it only stores VertexCount, and SetVertexCount leaves that
 * count unchanged.
 */
using UnityEngine;

public class NullPathRenderer : IPathRenderer
{
	#region IPathRenderer implementation

	public void SetPosition (int idx, Vector3 pos)
	{
	}

	int vertexCount = 0;
	
	public int VertexCount {
		get {
			return vertexCount;
		}
		set {
			vertexCount = value;
		}
	}
	
	public void SetVertexCount (int count)	{
	}
	#endregion
}
