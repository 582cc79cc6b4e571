/*
 * Minimal contract for drawing a path as indexed vertex positions.
 */
using UnityEngine;

public interface IPathRenderer
{
	int VertexCount { get; set; }
	void SetPosition (int idx, Vector3 pos);
	void SetVertexCount (int count);	
}
