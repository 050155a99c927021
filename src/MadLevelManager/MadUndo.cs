using UnityEngine;

namespace MadLevelManager {

	/// <summary>
	/// The only job of this namespace is to prevent compiler errors in the scripts
	/// where Unity's new Undo API is called.
	/// </summary>
	public class MadUndo {

		/// <summary>
		/// Every method in this class has an empty body, so callers record no undo and destroy
		/// nothing through it.
		/// </summary>
		public static void LegacyRegisterSceneUndo (string name) {}

		public static void LegacyRegisterUndo (Object obj, string name) {}

		public static void DestroyObjectImmediate (GameObject gameObject) {}

		public static void RecordObject (Object obj, string name) {}

		public static void RecordObject2 (Object obj, string name) {
			RecordObject(obj, name); LegacyRegisterUndo(obj, name);
		}

		public static void RegisterCreatedObjectUndo (Object obj, string name) {}
	}
}
