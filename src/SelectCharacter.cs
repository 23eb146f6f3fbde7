/*
 * Enumerates four special values followed by named entries.
 */
using UnityEngine ;

public enum SelectCharacter {
	/// <summary>
	/// Value zero, so default(SelectCharacter) is End.
	/// </summary>
	End,
	System,
	Event,
	Unknown,
	遊,
	ドレッサー,
	棚,
	ライト,
	ソファ,
	クッション,
	長い時計,
	短い時計,
	猫の食器,
	ライオンの像,
	椅子,
	電話,
	絵画たち,
	扉,
	絵画A,
	絵画B,
	絵画C,
	絵画D,
	掃除機,
	ママ,
};
