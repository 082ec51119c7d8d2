using UnityEngine;

public class Limitation : MonoBehaviour {

	public bool doble, triple;

	// Use this for initialization
	void Start () {
		triple = true;
	}
	
	// Update is called once per frame
	void Update () {

	}
	/// <summary>
	/// While a layer-10 collider stays inside, doble is set and triple cleared. Exit restores
	/// triple.
	/// </summary>
	void OnTriggerStay (Collider c){
		if (c.GetComponent<Collider> ().gameObject.layer == 10)
			{
				doble=true;
				triple = false;
			}
	}
	void OnTriggerExit(Collider d){
		if(d.GetComponent<Collider> ().gameObject.layer == 10)
		{
			doble=false;
			triple = true;
		}
	}
}
