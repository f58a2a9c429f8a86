using UnityEngine;

/// <summary>
/// The cop car (tag "copai"). Once active it follows 10 units behind the player.
/// </summary>
public class copAI : MonoBehaviour {

	private bool copCarActiveStatus;
	private GameObject playerCarRef;

	public void setCopCarActiveStatus(bool _status)
	{
		if(_status && !copCarActiveStatus)
		{
			Debug.Log("Cop car on the chase");
		}
		copCarActiveStatus = _status;
	}

	void Start () {
		playerCarRef = GameObject.FindGameObjectWithTag("Player");
	}

	void Update () {
		if(copCarActiveStatus && playerCarRef != null)
		{
			transform.position = playerCarRef.transform.position + new Vector3(0.0f, 0.0f, -10.0f);
		}
	}
}
