// Stand-in for Medvedya's Sprite Deformer Tools, a mesh renderer: it keeps the points and rebuilds
// the mesh's vertex positions and colours from them, but draws nothing.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Medvedya.SpriteDeformerTools {
	public class SpritePoint {
		public Vector2 spritePosition;
		public Vector2 offset2d;
		public Color color = Color.white;
		public SpritePoint(float x, float y){
			spritePosition = new Vector2(x, y);
		}
	}

	public class SpriteDeformerStatic : MonoBehaviour {
		public Sprite sprite;
		public Material material;
		public Bounds bounds;
		public List<SpritePoint> points = new List<SpritePoint>();
		public bool dirty_offset, dirty_color;
		public Vector3[] vertices = new Vector3[0];
		public Color[] colors = new Color[0];

		public void SetRectanglePoints(){
			AddPoint(new SpritePoint(0f, 0f));
			AddPoint(new SpritePoint(1f, 0f));
			AddPoint(new SpritePoint(1f, 1f));
			AddPoint(new SpritePoint(0f, 1f));
		}

		public void AddPoint(SpritePoint point, bool updateMesh = true){
			points.Add(point);
			if(updateMesh) UpdateMeshImmediate();
		}

		/// <summary>
		/// A sprite position runs from 0 to 1 across the sprite's bounds.
		/// </summary>
		public Vector3 SpritePositionToLocal(Vector2 spritePosition){
			Bounds b = sprite.bounds;
			return new Vector3(b.min.x + spritePosition.x * b.size.x, b.min.y + spritePosition.y * b.size.y, 0f);
		}

		public void UpdateMeshImmediate(){
			vertices = points.Select(p => SpritePositionToLocal(p.spritePosition) + (Vector3)p.offset2d).ToArray();
			colors = points.Select(p => p.color).ToArray();
			dirty_offset = dirty_color = false;
		}

		void LateUpdate(){
			if(dirty_offset || dirty_color) UpdateMeshImmediate();
		}
	}
}
