// Replacement for the EZ GUI sprites the scripts use: a PackedSprite keeps the animation it was
// last told to play and its colour, a SpriteText keeps its text.
using UnityEngine;

public class PackedSprite : MonoBehaviour
{
	public string anim;
	public Color color = Color.white;

	public void PlayAnim(string name) { anim = name; }
	public void PlayAnim(int index) { anim = index.ToString(); }
	public void SetColor(Color c) { color = c; }
}

public class SpriteText : MonoBehaviour
{
	public string Text;
}
