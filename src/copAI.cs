using UnityEngine;

/// <summary>
/// The cop car (tag "copai"). Once active it follows 10 units behind the player.
/// </summary>
public class copAI : MonoBehaviour {

	private bool copCarActiveStatus;

	public void setCopCarActiveStatus(bool _status)
	{
		if(_status && !copCarActiveStatus)
		{
			Debug.Log("Cop car on the chase");
		}
		copCarActiveStatus = _status;
	}

	void Update () {
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		if(copCarActiveStatus && player != null)
		{
			transform.position = player.transform.position + new Vector3(0.0f, 0.0f, -10.0f);
		}
	}
}
