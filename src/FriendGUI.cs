/*
 * Holds one texture, three labels and an inspector-hidden score number.
 */
using UnityEngine;

public class FriendGUI : MonoBehaviour {
	[HideInInspector]
	public int scoreNumber;
	public UITexture textura;
	public UILabel pos;
	public UILabel name;
	public UILabel score;
}
