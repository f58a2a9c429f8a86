using UnityEngine;

/// <summary>
/// On the menu camera. The camera takes the pose it is given. With move status on it drives
/// forward along z at speed; with it off it stays at the given position, looking at the given
/// point.
/// </summary>
public class moveforward : MonoBehaviour {

	public float speed = 0.5f;
	private bool moveStatus = true;
	private Vector3 pos;
	private Vector3 lookAtPos;

	public void setMoveStatus(bool _status)
	{
		moveStatus = _status;
	}

	public void setPos(Vector3 _pos)
	{
		pos = _pos;
		transform.position = _pos;
	}

	public void setRotation(Quaternion _rotation)
	{
		transform.rotation = _rotation;
	}

	public void setLookAtPos(Vector3 _lookAtPos)
	{
		lookAtPos = _lookAtPos;
	}

	void Update () {
		if(moveStatus)
		{
			transform.position = transform.position + new Vector3(0.0f, 0.0f, speed * Time.deltaTime);
		}
		else
		{
			transform.position = pos;
			transform.LookAt(lookAtPos);
		}
	}
}
