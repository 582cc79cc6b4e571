/*
 * Draws a path as a fixed pool of maxPoints marker objects. Setting the vertex count hides every
 * marker, and each SetPosition call then shows and places one marker. Only positions set after the
 * last count change are visible.
 */
using System;
using Game;
using UnityEngine;

public class LineRendererWithCount : IPathRenderer {
		private int vertexCount;
		private GameObject[] points;
		private int maxPoints;
		
		public LineRendererWithCount(int maxPoints) {
			this.maxPoints = maxPoints;
			points = new GameObject[maxPoints];
			for (int i = 0; i < maxPoints; i++) {
				points[i] = UnityEngine.Object.Instantiate(Resources.Load(LevelGameManager.GetInstance().PlayerWayPointPrefab)) as GameObject;
				points[i].renderer.enabled = true;
				// Markers scale with the camera's orthographic size, so their on-screen size stays
				// the same as the view zooms.
				float scale = Camera.main.orthographicSize / 3.3f;
				points[i].transform.localScale = points[i].transform.localScale * scale;
			}
		}

		public int VertexCount {
			set{
				SetVertexCount(value);
			}
			
			get {
				return vertexCount;
			}
		}
		
		public void SetVertexCount(int count) {
			if (count > maxPoints) {
				// Counts above the pool size are refused, since no markers exist past maxPoints.
				throw new Exception("MaxPoints allowed: " + maxPoints + ", but passed: " + count);
			}
			vertexCount = count;
			
			for (int i = maxPoints - 1; i >= 0; i--) {
				points[i].renderer.enabled = false;
			}
		}
		
		public void SetPosition(int idx, Vector3 pos) {
			points[idx].renderer.enabled = true;
			points[idx].transform.position = pos;
		}
	}
