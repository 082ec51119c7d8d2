/*
 * An empty MonoBehaviour with no fields or methods of its own.
 */
using UnityEngine;

namespace ALRATIX.Basketball.Utils
{
	public class UnityEventDispatcher : MonoBehaviour 
	{
	}

}
