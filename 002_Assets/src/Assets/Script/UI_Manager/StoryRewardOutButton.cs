/*
 * Closes the story reward popup on click and sends the reward request for a stage.
 */
using UnityEngine;

public class StoryRewardOutButton : MonoBehaviour
{
    private int m_StoryIndex;

	public void OnClick()
    {
        AndroidBackBtnManager.instance.SetBtnIdxInit();

		Sound_Effect_Manager_fix.instance.SetEffectandPlay( Sound_Effect_Manager_fix.SOUNDEFFECTINDEX.MENU_BUTTONCANCEL, Sound_Effect_Manager_fix.SOUNDEFFECTCHANNEL.MAINCHANNEL);


		// A non-zero back ID from the back-button manager is sent instead of m_StoryIndex and then
		// cleared to 0.
		if (AndroidBackBtnManager.instance.GetBackID() != 0)
		{
			RewardStagePacket.instance.RewardStagePacketSendMessage(AndroidBackBtnManager.instance.GetBackID());
			AndroidBackBtnManager.instance.SetBackID(0);
		}
		else
		{
			RewardStagePacket.instance.RewardStagePacketSendMessage(m_StoryIndex);
		}

        // Destroys the registered parent object when there is one, else only this button's object.
        if (AndroidBackBtnManager.instance.GetParentObj() == null)
		{
			Destroy(this.gameObject);
		}
		else
		{
			Destroy(AndroidBackBtnManager.instance.GetParentObj());
		}
	}

    public void RewardStageIdx( int Number )
    {
        m_StoryIndex = Number;
    }
}
