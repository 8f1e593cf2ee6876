/*
 * A click sends InfoPackPacket message 15, with no sound or state change.
 */
using UnityEngine;

public class GoTo_Unit : MonoBehaviour {
	
	void OnClick () { 
		InfoPackPacket.instance.InfoPackPacketSendMessage(15);		
	}

}
