/*
 * Plays background music through the AudioSource components on its own GameObject. There is one
 * channel, since SOUNDBGMICHANNELNDEX has a single entry before MAX. A track is chosen by
 * SOUNDBGMINDEX (mapped to a file name through BGMName), by a file name under Resources at
 * Sound/BGM/, or as a ready AudioClip. The SetBGMandPlay overloads load it, assign it to the
 * channel, set looping and play it. The per-channel name in m_aPlayBGMSound lets a repeated
 * request for the same track skip reloading. Awake applies the volume saved in PlayerPrefs.
 */
using UnityEngine;
using System.Collections;

public class Sound_BGM_Manager_fix : MonoBehaviour {
	public enum SOUNDBGMINDEX
	{
		BGM_TITLE = 0,
		BGM_INFANTASY,
		BGM_CASTDEPPGLOOM,
		BGM_BATTLE,
		BGM_THRESHOLDOFBATTLE,
		BGM_BATTLE_02,
		BGM_BATTLE_03, 
        MAX
    }

	public enum SOUNDBGMICHANNELNDEX
	{
		MAIN_SOUND_CHANNEL		= 0,
		MAX		
	}

	private const float m_fSound_Default_Volume = 1.0f;
	private const string m_sBgmFilePath			= "Sound/BGM/";

	private AudioSource[] m_AudioBGM;
	private string[] m_aPlayBGMSound			= new string[(int)SOUNDBGMICHANNELNDEX.MAX];

	private AudioClip[] m_AudioBGMClip			= new AudioClip[(int)SOUNDBGMICHANNELNDEX.MAX];

	/// <summary>
	/// Indexed by (int)SOUNDBGMINDEX, so entries must stay in the enum's order: seven names for the
	/// seven values before MAX.
	/// </summary>
	private string[] BGMName		= new string[] 
	{
		"BGM_01_Title",
		"BGM_02_InFantasy",
		"BGM_03_CastDeepGloom",
		"BGM_04_Battle",
		"BGM_05_ThresholdOfBattle",
		"BGM_06_Battle02",
		"BGM_07_Battle03"
	};

	private static Sound_BGM_Manager_fix s_Instance		= null;
	public static Sound_BGM_Manager_fix instance
	{
		get {
			if(s_Instance == null) {
				s_Instance = FindObjectOfType(typeof(Sound_BGM_Manager_fix)) as Sound_BGM_Manager_fix;
				
				if (s_Instance == null) {
					GameObject singleton = new GameObject ("Sound_BGM_Manager");
					// The AudioSource is added first because AddComponent runs Awake at once, and
					// Awake collects the AudioSources into m_AudioBGM.
					singleton.AddComponent (typeof(AudioSource));
					s_Instance = singleton.AddComponent (typeof(Sound_BGM_Manager_fix)) as Sound_BGM_Manager_fix;
				}
			}
			
			return s_Instance;
		}
	}
	
	void OnApplicationQuit ()
	{
		s_Instance = null;
	}

	void Awake()
	{
		//Object Not Destroy!
		DontDestroyOnLoad(this);	
		
		//Component Setting
		m_AudioBGM				= gameObject.GetComponents<AudioSource>();

		//Apply Settings
		ApplyVolumeOption();

		//Init System
		InitAudioClip();
	}	




	// 현재 BGM 재생중인지 확인
	public bool BGMPlayingCheck(string BGMFileName, SOUNDBGMICHANNELNDEX index = 0)
	{
		// The null check comes first because InitAudioClip clears the names. The string comparison
		// is ordinal and case-sensitive.
		if(m_aPlayBGMSound[(int)index] != null && m_aPlayBGMSound[(int)index].Equals(BGMFileName))
		{
			return true;
		}

		return false;
	}
	
	public void SetBGMFileName(string BGMFileName, SOUNDBGMICHANNELNDEX index = 0)
	{
		m_aPlayBGMSound[(int)index] = BGMFileName;
	}

	//=== Resource 관리 ===========================================
	public void InitAudioClip ()
	{
		for(int i = 0; i < (int)SOUNDBGMICHANNELNDEX.MAX; i++)
		{
			m_AudioBGMClip[i]		= null;
			m_aPlayBGMSound[i]		= null;
		}
	}

	/// <summary>
	/// Unloading first empties the slot, so the null check below always passes and the clip is
	/// loaded anew from Resources. Returns false when nothing is found at the path or the asset is
	/// not an AudioClip.
	/// </summary>
	public bool BGMResourceLoad ( string BGMFileName, SOUNDBGMICHANNELNDEX channel = 0 )
	{
		//채널의 기존 배경음을 언로드
		BGMUnLoad(channel);

		//클립체크
		if(m_AudioBGMClip[(int)channel] == null)
		{
			m_AudioBGMClip[(int)channel]	= Resources.Load(m_sBgmFilePath + BGMFileName) as AudioClip;
		}
		
		//리소스 확인
		if(m_AudioBGMClip[(int)channel] == null)
		{
			return false;
		}

		//완료
		return true;
	}
    
    /// <summary>
    /// Takes the same steps as the name overload, with the file name taken from BGMName by index.
    /// </summary>
    public bool BGMResourceLoad (SOUNDBGMINDEX index, SOUNDBGMICHANNELNDEX channel = 0)
    {
        //채널의 기존 배경음을 언로드
        BGMUnLoad(channel);

        //클립체크
        if (m_AudioBGMClip[(int)channel] == null)
        {
            m_AudioBGMClip[(int)channel] = Resources.Load(m_sBgmFilePath + BGMName[(int)index]) as AudioClip;
        }

        //리소스 확인
        if (m_AudioBGMClip[(int)channel] == null)
        {
            return false;
        }

        //완료
        return true;
    }

    public void BGMUnLoad (SOUNDBGMICHANNELNDEX channel)
	{
		//해당 채널의 클립 언로드
		if(m_AudioBGMClip[(int)channel] != null)
		{
			Resources.UnloadAsset(m_AudioBGMClip[(int)channel]);
			m_AudioBGMClip[(int)channel]	= null;
		}
	}

	//=== Volume ==============================================
	public void ApplyVolumeOption()
	{
		// Check_BGM defaults to 1 when absent, so music is on until it is set to another value.
		// While on, the saved MusicVolume (or 1.0) is applied to every source; otherwise every
		// source is set to 0.
		if(PlayerPrefs.GetInt("Check_BGM", 1) == 1)
		{
			//기본 사운드
			float	fVolume				= m_fSound_Default_Volume;
			
			//이전 사운드 값이 존재하는지?
			if(PlayerPrefs.HasKey("MusicVolume")){
				fVolume			= PlayerPrefs.GetFloat("MusicVolume");
			}
			
			//Volume Apply
			foreach(AudioSource tempAudioObject in m_AudioBGM)
			{
				tempAudioObject.volume		= fVolume;
			}
		}
		else
		{
			foreach(AudioSource tempAudioObject in m_AudioBGM)
			{
				tempAudioObject.volume		= 0f;
			}
		}
	}

	//=== Foundations ==========================================
	private void InitBGMChanel (SOUNDBGMICHANNELNDEX channel)
	{
		// Loops the track. playOnAwake is off, so assigning a clip alone does not start it.
		m_AudioBGM[(int)channel].loop		= true;
		m_AudioBGM[(int)channel].playOnAwake	= false;
	}
	
	public void Set_Sound_Volume ( float Volume)
	{
		// Changes only the live sources, not PlayerPrefs, and does nothing while Check_BGM is not
		// 1.
		if(PlayerPrefs.GetInt("Check_BGM", 1) == 1){
			foreach(AudioSource tempAudioObject in m_AudioBGM)
			{
				tempAudioObject.volume		= Volume;
			}
		}
	}

	public void StartBGMSound( SOUNDBGMICHANNELNDEX channel = 0 )
	{
		m_AudioBGM[(int)channel].Play();
	}

	public void StopBGMSound ( SOUNDBGMICHANNELNDEX channel = 0 )
	{
		m_AudioBGM[(int)channel].Stop();
	}

	/// <summary>
	/// If the name differs from the stored one, the clip is loaded, swapped in and played. If it
	/// matches, the channel is only restarted when it is not playing.
	/// </summary>
	public void SetBGMandPlay(SOUNDBGMINDEX index, SOUNDBGMICHANNELNDEX channel = 0)
	{
		//이미 재생중인 BGM인지 확인
		if(BGMPlayingCheck(BGMName[(int)index]) == false)
		{
			//BGM 파일 로드
			if(BGMResourceLoad(index, channel) != false)
			{
				//채널 사용 Setting
				m_AudioBGM[(int)channel].Stop();
				m_AudioBGM[(int)channel].clip		= m_AudioBGMClip[(int)channel];
				
				//채널 초기화
				InitBGMChanel(channel);
				//재생
				StartBGMSound(channel);
				//BGM재생중인 파일 명 설정
				SetBGMFileName(BGMName[(int)index]);
			}
		}
		else
		{
			//이미 로드되어 있으면서 재생이 되고 있지 않다면 시작
			if(m_AudioBGM[(int)channel].isPlaying == false)
			{
				StartBGMSound(channel);
			}
		}
	}

	public void EventStageBGMPlay()
	{
		//외부 파일에 등록되어있는 BGM 파일이 있으면 없으면 무조건 Battle02 를 재생한다.
		AudioClip aClip = BattleManager.instance.GetEventStageAudioClip();
		// The clip comes from BattleManager, and its name serves as the track key for the playing
		// check.
		if(aClip != null)
		{
			instance.SetBGMandPlay(aClip.name, aClip);
		}
		else
		{
			instance.SetBGMandPlay(SOUNDBGMINDEX.BGM_BATTLE_02);
		}
	}

	/// <summary>
	/// Assigns the given clip directly without storing it in m_AudioBGMClip, so BGMUnLoad does not
	/// release it.
	/// </summary>
	public void SetBGMandPlay(string bgmname, AudioClip Audio, SOUNDBGMICHANNELNDEX channel = 0)
	{
		//이미 재생중인 BGM인지 확인
		if(BGMPlayingCheck(bgmname) == false)
		{
			//채널 사용 Setting
			m_AudioBGM[(int)channel].Stop();
			m_AudioBGM[(int)channel].clip		= Audio;
			
			//채널 초기화
			InitBGMChanel(channel);
			//재생
			StartBGMSound(channel);
			//BGM재생중인 파일 명 설정
			SetBGMFileName(bgmname);
		}
		else
		{
			//이미 로드되어 있으면서 재생이 되고 있지 않다면 시작
			if(m_AudioBGM[(int)channel].isPlaying == false)
			{
				StartBGMSound(channel);
			}
		}
	}

	/// <summary>
	/// Unlike the other overloads, a matching name does nothing, even when the channel is stopped.
	/// </summary>
	public void SetBGMandPlay(string bgmname, SOUNDBGMICHANNELNDEX channel = 0)
	{
		//이미 재생중인 BGM인지 확인
		if( BGMPlayingCheck(bgmname) == false )
		{
			//BGM 파일 로드
			if( BGMResourceLoad(bgmname, channel) != false)
			{
				//채널 사용 Setting
				m_AudioBGM[(int)channel].Stop();
				m_AudioBGM[(int)channel].clip		= m_AudioBGMClip[(int)channel];

				//채널 초기화
				InitBGMChanel(channel);
				//재생
				StartBGMSound(channel);
				//BGM재생중인 파일 명 설정
				SetBGMFileName(bgmname);
			}
		}
	}

	public void SoundDelay(float fTime)
	{
		StartCoroutine(SoundStartSchedule(fTime));
	}
	
	IEnumerator SoundStartSchedule(float fTime){
		yield return new WaitForSeconds(fTime);
	}
}
