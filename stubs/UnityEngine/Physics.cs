/*
 * A stand-in for the Unity engine (not Unity's code): colliders as their axis-aligned bounds, rays
 * and box checks against them, a camera that looks straight down, and meshes that hold their data.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct Bounds
	{
		public Vector3 min, max;
	}

	public abstract class Collider : Component
	{
		public abstract Bounds bounds { get; }
	}

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;

		public override Bounds bounds
		{
			get
			{
				Vector3[] points = sharedMesh.vertices.Select(v => transform.rotation * v + transform.position).ToArray();
				return new Bounds
				{
					min = new Vector3(points.Min(p => p.x), points.Min(p => p.y), points.Min(p => p.z)),
					max = new Vector3(points.Max(p => p.x), points.Max(p => p.y), points.Max(p => p.z))
				};
			}
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = new Vector3(1, 1, 1);
		public override Bounds bounds => new Bounds { min = transform.position + center - size / 2, max = transform.position + center + size / 2 };
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
	}

	public static class Physics
	{
		static IEnumerable<Collider> colliders => PlayerLoop.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Collider>());

		/// <summary>The nearest collider that the ray enters.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo)
		{
			float nearest = colliders.Select(c => Enter(ray, c.bounds)).DefaultIfEmpty(float.PositiveInfinity).Min();
			hitInfo = new RaycastHit { point = ray.origin + ray.direction * nearest };
			return nearest < float.PositiveInfinity;
		}

		// How far along the ray it enters the box, or infinity where it passes by: each axis
		// narrows the stretch of the ray that lies between the box's two faces on that axis.
		static float Enter(Ray ray, Bounds box)
		{
			float near = 0, far = float.PositiveInfinity;
			for (int i = 0; i < 3; i++)
			{
				if (ray.direction[i] == 0)
				{
					if (ray.origin[i] < box.min[i] || ray.origin[i] > box.max[i])
					{
						return float.PositiveInfinity;
					}
					continue;
				}
				float t1 = (box.min[i] - ray.origin[i]) / ray.direction[i];
				float t2 = (box.max[i] - ray.origin[i]) / ray.direction[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far ? near : float.PositiveInfinity;
		}

		/// <summary>Whether a collider on a layer in the mask overlaps the box (its orientation is not used).</summary>
		public static bool CheckBox(Vector3 center, Vector3 halfExtents, Quaternion orientation, int layerMask)
		{
			return colliders.Where(c => (layerMask & 1 << c.gameObject.layer) != 0).Select(c => c.bounds)
				.Any(b => Enumerable.Range(0, 3).All(i => b.min[i] < center[i] + halfExtents[i] && b.max[i] > center[i] - halfExtents[i]));
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();

		// Looking straight down: screen x and y are world x and z.
		public Ray ScreenPointToRay(Vector3 pos) => new Ray(new Vector3(pos.x, transform.position.y, pos.y), new Vector3(0, -1, 0));
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];
		public Color[] colors = new Color[0];

		public void Clear()
		{
			vertices = new Vector3[0];
			triangles = new int[0];
			colors = new Color[0];
		}

		// Nothing is drawn, so there is nothing to recalculate.
		public void RecalculateNormals()
		{
		}

		public void RecalculateTangents()
		{
		}
	}

	public class MeshFilter : Component
	{
		public Mesh mesh;
	}

	public class MeshRenderer : Component
	{
	}
}
