// Stand-in for LeanTween (alpha fades only) and Unity's standard first-person scripts CharacterMotor and MouseLook (empty behaviours).
using System.Collections;
using UnityEngine;

public static class LeanTween
{
	public static void alpha(GameObject gameObject, float to, float time)
	{
		Engine.StartCoroutine(gameObject, Fade(gameObject.GetComponent<Renderer>().material, to, time), null, false);
	}

	private static IEnumerator Fade(Material material, float to, float time)
	{
		float from = material.color.a;
		for(float elapsed = 0f; elapsed < time; )
		{
			elapsed += Time.deltaTime;
			Color color = material.color;
			color.a = from + (to - from) * Mathf.Min(elapsed / time, 1f);
			material.color = color;
			yield return null;
		}
	}
}

public class CharacterMotor : MonoBehaviour
{
}

public class MouseLook : MonoBehaviour
{
}
