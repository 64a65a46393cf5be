using UnityEngine;

/// <summary>
/// attackedScript for the heavy-bike knockout (heavyBikeEnvoirment): the rider is a tallguyControls
/// and the rival an opponentControl.
/// </summary>
public class attacked : attackedScript {
	protected override bool playerAttacking { get { return Player.GetComponent<tallguyControls>().isAttacking; } }
	protected override bool crashed { get { return itself.GetComponent<opponentControl>().crashed; } set { itself.GetComponent<opponentControl>().crashed=value; } }
	protected override bool unstability { set { itself.GetComponent<opponentControl>().unstability=value; } }
	protected override bool bikeCrashed { set { itself.GetComponent<opponentControl>().bikeCrashed=value; } }
}
