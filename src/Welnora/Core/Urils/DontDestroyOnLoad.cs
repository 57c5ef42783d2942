/*
 * Keeps the host GameObject alive across scene loads once Start runs.
 */
using Welnora.Utils;
using UnityEngine;

namespace Welnora.Core.Urils
{
	public class DontDestroyOnLoad : MonoBehaviour
	{
		void Start() 
		{
			DontDestroyOnLoad(gameObject);
		}
	}
}
