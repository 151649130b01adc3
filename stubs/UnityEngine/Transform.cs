// Stand-in for the Unity engine's Transform: a hierarchy of local positions, rotations and scales,
// with world values computed through the parents.
using System.Collections;
using System.Collections.Generic;
using N = System.Numerics;

namespace UnityEngine
{
	public enum Space { World = 0, Self = 1 }

	public class Transform : Component, IEnumerable
	{
		internal Vector3 mPosition = Vector3.zero;
		internal Quaternion mRotation = Quaternion.identity;
		internal Vector3 mScale = Vector3.one;
		[System.NonSerialized] Transform mParent;
		[System.NonSerialized] internal List<Transform> children = new List<Transform>();

		/// <summary>
		/// Setting the parent keeps the world position, rotation and scale.
		/// </summary>
		public Transform parent
		{
			get { return mParent; }
			set
			{
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				if (mParent != null) mParent.children.Remove(this);
				mParent = value;
				if (value != null) value.children.Add(this);
				position = p;
				rotation = r;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				mScale = new Vector3(div(s.x, ps.x), div(s.y, ps.y), div(s.z, ps.z));
			}
		}

		static float div(float a, float b) { return b == 0 ? a : a / b; }

		internal void attach(Transform newParent)
		{
			mParent = newParent;
			newParent.children.Add(this);
		}

		internal void detach()
		{
			if (mParent != null) mParent.children.Remove(this);
			mParent = null;
		}

		public Vector3 localPosition { get { return mPosition; } set { mPosition = value; } }
		public Quaternion localRotation { get { return mRotation; } set { mRotation = value; } }
		public Vector3 localScale { get { return mScale; } set { mScale = value; } }
		public Vector3 localEulerAngles { get { return mRotation.eulerAngles; } set { mRotation = Quaternion.Euler(value); } }

		internal N.Matrix4x4 localToWorld
		{
			get
			{
				N.Matrix4x4 local = N.Matrix4x4.CreateScale(mScale.num) * N.Matrix4x4.CreateFromQuaternion(mRotation.num) * N.Matrix4x4.CreateTranslation(mPosition.num);
				return mParent == null ? local : local * mParent.localToWorld;
			}
		}

		public Vector3 position
		{
			get { return mParent == null ? mPosition : mParent.TransformPoint(mPosition); }
			set { mPosition = mParent == null ? value : mParent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return mParent == null ? mRotation : mParent.rotation * mRotation; }
			set { mRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		public Vector3 lossyScale
		{
			get { return mParent == null ? mScale : Vector3.Scale(mParent.lossyScale, mScale); }
		}

		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 TransformPoint(Vector3 p) { return Vector3.of(N.Vector3.Transform(p.num, localToWorld)); }

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			N.Matrix4x4 inverse;
			N.Matrix4x4.Invert(localToWorld, out inverse);
			return Vector3.of(N.Vector3.Transform(p.num, inverse));
		}

		public void Rotate(Vector3 eulers, Space relativeTo = Space.Self)
		{
			if (relativeTo == Space.Self) mRotation = mRotation * Quaternion.Euler(eulers);
			else rotation = Quaternion.Euler(eulers) * rotation;
		}

		public void Rotate(Vector3 axis, float angle, Space relativeTo = Space.Self)
		{
			if (relativeTo == Space.Self) mRotation = mRotation * Quaternion.AngleAxis(angle, axis);
			else rotation = Quaternion.AngleAxis(angle, axis) * rotation;
		}

		public Transform root { get { return mParent == null ? this : mParent.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		/// <summary>
		/// A direct child by name, active or not.
		/// </summary>
		public Transform Find(string name)
		{
			// Matches a direct child's whole name only. Unity's Transform.Find also takes a path
			// such as "a/b" and walks down through the children.
			foreach (Transform child in children)
				if (child.name == name) return child;
			return null;
		}

		public Transform FindChild(string name) { return Find(name); }

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
	}
}
