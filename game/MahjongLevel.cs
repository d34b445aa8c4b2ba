/*
 * Holds one level's data as plain settable properties, with no logic or validation of its own.
 */
using UnityEngine;

public class MahjongLevel
{
	public string name { get; set; }
	public string nr { get; set; }
	public string title { get; set; }
	public string layout { get; set; }
	public MahjongAssignment[] assignment { get; set; }
	public string nextLevel { get; set; }
	public string ll { get; set; }
}
