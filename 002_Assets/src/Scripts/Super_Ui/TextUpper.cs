/*
 * Forces the label's text to upper case on every frame.
 */
using UnityEngine;

public class TextUpper : MonoBehaviour 
{
	public UILabel Text_Label;

	void Update()
	{
		// Runs every frame, so text set later by other code is also upper-cased, at most one frame
		// after it is set.
		Text_Label.text = Text_Label.text.ToUpper();
	}
}
