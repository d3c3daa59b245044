/*
 * Saves a list of Unity objects as references and restores them on load. Before serialization,
 * each object becomes a DataRefObject holding its name and the path, type and guid from
 * SaveDataBaseObject.GetRef. After deserialization, the list is rebuilt by looking each guid up
 * with SaveDataBaseObject.Get.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Mechanicus.Saves
{
	/// <summary>
	///	Usefull if we need to create a list of random unity.Scriptable Objects that are saved in the resource folder. 
	/// </summary>
	[Serializable]
	public class SaveDataReference
	{
		/// <summary>
		/// Marked NonSerialized, so only refObjects reaches the save; this list is rebuilt from
		/// refObjects on load.
		/// </summary>
		[NonSerialized] public List<UnityEngine.Object> unityObjects;

		[SerializeField]
		private List<DataRefObject> refObjects;


		public SaveDataReference(List<UnityEngine.Object> unityObjects)
		{
			this.unityObjects = unityObjects;
			this.refObjects = new List<DataRefObject>();
		}

		[System.Runtime.Serialization.OnSerializing]
		internal void OnSerializingMethod(System.Runtime.Serialization.StreamingContext context)
		{
			foreach (var unityObject in unityObjects)
			{
				var objRef = SaveDataBaseObject.GetRef(unityObject);
				refObjects.Add( new DataRefObject(){name = unityObject.name, path = objRef.path, type = objRef.type, guid = objRef.guid });
			}
		}

		[System.Runtime.Serialization.OnDeserialized()]
		internal void OnDeserializedMethod(System.Runtime.Serialization.StreamingContext context)
		{
			// With no saved references, the object list is left as it is rather than replaced by
			// an empty one.
			if (refObjects == null)
				return;

			unityObjects = new List<UnityEngine.Object>();
			foreach (var refObject in refObjects)
			{
				// Only the guid is used for the lookup; entries follow the order of refObjects, so
				// indices match the saved list.
				unityObjects.Add(SaveDataBaseObject.Get(refObject.guid));
			}
		}
		
		[Serializable]
		private struct DataRefObject
		{
			public string name;
			public string path;
			public string type;
			public string guid;
		}
	}
}
