using UnityEngine;

/// <summary>
/// O opens and closes the options; the HUD hides its board meanwhile.
/// </summary>
public class Options : MonoBehaviour {

	public bool inOpciones;

	void Update () {
		if (Input.GetKeyDown(KeyCode.O))
		{
			inOpciones = !inOpciones;
		}
	}
}
