/*
 * Lazily found-or-created singleton that shakes the battle background on a critical hit by playing
 * a named clip through the legacy Animation component.
 */
using UnityEngine;

public class BattleBGManager : MonoBehaviour {

	#region Property
	private static BattleBGManager s_Instance = null;
	
	/// <summary>
	/// BattleBGManager인스턴스를 얻는다.
	/// </summary>
	public static BattleBGManager instance
	{
		get
		{
			if(s_Instance == null)
			{
				s_Instance = FindObjectOfType(typeof(BattleBGManager)) as BattleBGManager;
				if(s_Instance == null)
				{
					GameObject obj = new GameObject("BattleBGManager");
					s_Instance = obj.AddComponent(typeof(BattleBGManager)) as BattleBGManager;
				}
			}
			return s_Instance;
		}
	}
	#endregion
	
	void OnApplicationQuit(){
		
		s_Instance = null;
	}

	#region Function
	
	/// <summary>
	/// 크리티컬 발생 시 배경 진동 처리.
	/// </summary>
	
	public void Play_Critical() {
		// Depends on an Animation component holding a clip of this name on the same GameObject.
		animation.Play("ca_Battle_shake");
	}
		#endregion
	
}
