/*
 * Builds a text dump of every loaded scene for debugging: the scene name, then each GameObject
 * depth-first with its active flag and world position, followed by its components with type,
 * enabled state for Behaviours and ToString text.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace ZenveVik.Utils
{
	public static class UnityDebug
	{
		public static string GetHierarchy()
		{
			string hierarchy = string.Empty;
			for (int i = 0; i < SceneManager.sceneCount; i++)
			{
				var scene = SceneManager.GetSceneAt(i);
				hierarchy += "Scene: " + scene.name + "\n";

				var rootGOs = scene.GetRootGameObjects();
				foreach (var rootGO in rootGOs)
				{
					hierarchy += GetGameObjectHierarchy(rootGO, 0);
				}
				hierarchy += "\n";
			}
			return hierarchy;
		}

		static string GetGameObjectHierarchy(GameObject gameObject, int level)
		{
			string hierarchy = string.Empty;
			if (gameObject == null)
				return hierarchy;
			// One tab per depth level: a root's children get one tab, and an object's component
			// lines share its indent.
			for (int i = 0; i < level; i++)
				hierarchy += "\t";

			hierarchy += gameObject.name + " active: " + gameObject.activeSelf + " position: " + gameObject.transform.position + "\n";

			var components = gameObject.GetComponents<Component>();

			foreach (var comp in components)
			{
				// Missing-script slots come back as null components and are skipped.
				if (comp == null)
					continue;
				for (int i = 0; i < level; i++)
					hierarchy += "\t";
				var behaviourComp = comp as Behaviour;
				if (behaviourComp != null)
					hierarchy += "Component: " + behaviourComp.GetType() + " enabled: " + behaviourComp.enabled + " data: " + behaviourComp + "\n";
				else
					hierarchy += "Component: " + comp.GetType() + " data: " + comp + "\n";
			}

			foreach (Transform t in gameObject.transform)
			{
				hierarchy += GetGameObjectHierarchy(t.gameObject, level + 1);
			}
			return hierarchy;
		}
	}
}
