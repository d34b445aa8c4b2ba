using UnityEngine;

/// <summary>
/// One word of a level: the folder of its faces and voices and its number there.
/// </summary>
public class MahjongAssignment
{
	public string dir { get; set; }
	public int nr { get; set; }
}
