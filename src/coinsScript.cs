using UnityEngine;

/// <summary>
/// The race's coin rows (tag "coinsMod"). A row starts at the given position and runs ahead of it,
/// one coin every spacing units; the layout number sets the row's sideways shape and the gold
/// flag whether the row is gold. The object sits at the row's first coin.
/// </summary>
public class coinsScript : MonoBehaviour {

	public int coinsPerRow = 15;
	private Vector3[] coinPos = new Vector3[0];
	private bool goldStatus;
	private int layoutNum;

	/// <summary>
	/// Layouts weave across the three lanes at x -2, 0 and 2: coin i sits in lane
	/// (layout + i / 5) % 3, scaled by the x scale over 2, and the z spacing is scaled by the size
	/// scale.
	/// </summary>
	public void setGoldGoinsAtPos(Vector3 _pos, int _spacing, int _layout, bool _gold, float _szScale, float _txScale)
	{
		layoutNum = _layout;
		goldStatus = _gold;
		coinPos = new Vector3[coinsPerRow];
		for(int i = 0; i < coinsPerRow; i++)
		{
			float lane = ((_layout + i / 5) % 3) - 1;
			coinPos[i] = new Vector3(lane * _txScale, _pos.y + 1.0f, _pos.z + i * _spacing * _szScale);
		}
		transform.position = coinPos[0];
		Debug.Log("Coins: layout " + _layout + (_gold ? " gold" : string.Empty) + " from z " + _pos.z);
	}

	public Vector3 getCoinPos(int _index)
	{
		return coinPos[_index];
	}
}
