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

	int VertexCount_ = 0;
	
	public int VertexCount {
		get {
			return VertexCount_;
		}
		set {
			VertexCount_ = value;
		}
	}
	
	public void SetVertexCount (int count)	{
	}
	#endregion
}
