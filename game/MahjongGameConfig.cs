using UnityEngine;

/// <summary>
/// The game's levels, as read from the config file.
/// </summary>
public class MahjongGameConfig
{
	public MahjongLevel[] levels { get; set; }
}
