/*
 * Marks its GameObject to survive scene loads as soon as it awakes.
 */
using UnityEngine;

namespace ZenveVik.Utils
{
	public class DontDestroyOnLoad : MonoBehaviour
	{
		void Awake()
		{
			DontDestroyOnLoad(gameObject);
		}
	}
}
