/*
 * A stand-in for the Unity engine (not Unity's code): a position and rotation under an optional
 * parent, without scale. Rotate and Translate work in local space, as Unity's defaults do.
 */
namespace UnityEngine
{
	public class Transform : Component
	{
		public Transform parent { get; private set; }
		public Vector3 localPosition;
		Quaternion localRotation = Quaternion.identity;

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : parent.InverseTransformPoint(value);
		}

		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		public Vector3 localEulerAngles
		{
			set => localRotation = Quaternion.Euler(value.x, value.y, value.z);
		}

		public void Rotate(Vector3 axis, float angle) => localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
		public void Rotate(float x, float y, float z) => localRotation = localRotation * Quaternion.Euler(x, y, z);
		public void Translate(float x, float y, float z) => position = position + rotation * new Vector3(x, y, z);
		public Vector3 InverseTransformPoint(Vector3 point) => Quaternion.Inverse(rotation) * (point - position);

		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			parent = p;
			if (worldPositionStays)
			{
				position = worldPosition;
				rotation = worldRotation;
			}
		}
	}
}
