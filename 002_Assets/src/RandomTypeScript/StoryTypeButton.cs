/*
 * Plays a category sound and clears both card sets on click when the button is marked open; a
 * closed button only plays the warning sound.
 */
using UnityEngine;

public class StoryTypeButton : MonoBehaviour
{
    /// <summary>
    /// False by default, so a button never given Set_Open_Type(true) only warns.
    /// </summary>
    private bool m_OpenFlag = false;
	private int m_Node = 0;
    private StoryManager.CHALLENGETYPE m_Challenge_Type = StoryManager.CHALLENGETYPE.CHALLENGETYPE_NONE;

	void OnClick ()
    {
        if (m_OpenFlag == true)
        {
            Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_CATEGORYCLICK, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
            Ui_Link.instance.Destroy_Card();
            Total_Scroll_Manager.instance.Destroy_Card();
        }
        else
        {
            Sound_Effect_Manager_fix.instance.SetEffectandPlay(Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_WARNING, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);
        }
	}

	
	public void Set_Challenge_Type( int Node, StoryManager.CHALLENGETYPE type )
	{
		m_Node = Node;
		m_Challenge_Type = type;
	}

	public void Set_Open_Type( bool flag )
	{
		m_OpenFlag = flag;
	}
}
