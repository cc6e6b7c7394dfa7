using UnityEngine;
using System.Globalization;

/// <summary>
/// A hit: who attacked and how much. The text form carries the attacker as its id, for the network
/// relay.
/// </summary>
public class DamageData
{
	public Transform AttackFrom;
	public float damage;
	public string attackerId;

	public DamageData(Transform attackFrom, float _damage, string _attackerId)
	{
		AttackFrom = attackFrom;
		damage = _damage;
		attackerId = _attackerId;
	}

	/// <summary>
	/// Format is id#damage, so an id must not contain "#".
	/// </summary>
	public string toStringFormat()
	{
		return attackerId + "#" + damage.ToString(CultureInfo.InvariantCulture);
	}

	public static DamageData FromString(string data)
	{
		string[] parts = data.Split('#');
		return new DamageData(AssignAllInGameStart.Instance.IdtoTransform[parts[0]], float.Parse(parts[1], CultureInfo.InvariantCulture), parts[0]);
	}
}
