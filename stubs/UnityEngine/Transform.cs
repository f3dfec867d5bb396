// Stand-in for Unity's Transform: position, rotation and scale through the parent chain, and the children.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public class Transform : Component, IEnumerable {
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		internal Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = Vector3.one;

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 lossyScale {
			get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
		}

		// Setting the parent keeps the world position, rotation and scale.
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				Vector3 worldScale = lossyScale;
				SetParent(value);
				rotation = worldRotation;
				localScale = parentTransform == null ? worldScale : Divide(worldScale, parentTransform.lossyScale);
				position = worldPosition;
			}
		}

		// Moves along the object's own axes, unscaled.
		public void Translate (Vector3 translation) {
			Vector3 d = rotation * translation;
			localPosition += parentTransform == null ? d : parentTransform.InverseTransformVector(d);
		}

		public void Translate (float x, float y, float z) {
			Translate(new Vector3(x, y, z));
		}

		/// <summary>
		/// Only a direct child with exactly that name is matched in this stub, while Unity's lookup
		/// also follows paths such as "Arm/Hand".
		/// </summary>
		public Transform FindChild (string name) {
			return children.Find(c => c.name == name);
		}

		public Transform GetChild (int index) {
			return children[index];
		}

		public int childCount { get { return children.Count; } }

		public IEnumerator GetEnumerator () {
			return children.ToArray().GetEnumerator();
		}

		/// <summary>
		/// Unlike Unity's SetParent, which keeps the world position by default, this only relinks
		/// the parent and child lists, so the local values stay and the world ones change.
		/// </summary>
		internal void SetParent (Transform value) {
			if (parentTransform != null)
				parentTransform.children.Remove(this);
			parentTransform = value;
			if (value != null)
				value.children.Add(this);
		}

		Vector3 TransformPoint (Vector3 p) {
			Vector3 local = localPosition + localRotation * Vector3.Scale(localScale, p);
			return parentTransform == null ? local : parentTransform.TransformPoint(local);
		}

		Vector3 InverseTransformPoint (Vector3 world) {
			Vector3 p = parentTransform == null ? world : parentTransform.InverseTransformPoint(world);
			return Divide(Quaternion.Inverse(localRotation) * (p - localPosition), localScale);
		}

		Vector3 InverseTransformVector (Vector3 world) {
			Vector3 v = parentTransform == null ? world : parentTransform.InverseTransformVector(world);
			return Divide(Quaternion.Inverse(localRotation) * v, localScale);
		}

		// A zero scale gives zero on that axis rather than infinity.
		static Vector3 Divide (Vector3 v, Vector3 s) {
			return new Vector3(s.x == 0f ? 0f : v.x / s.x, s.y == 0f ? 0f : v.y / s.y, s.z == 0f ? 0f : v.z / s.z);
		}
	}
}
