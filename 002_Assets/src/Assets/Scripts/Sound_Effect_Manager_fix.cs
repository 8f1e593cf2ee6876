/*
 * Plays named sound effects from Resources through a fixed set of AudioSource channels on one
 * persistent object. The static getter finds or builds that object, and Awake collects its
 * AudioSources and sets their volume from PlayerPrefs. A play request maps an enum index to a clip
 * name. When the channel's recorded name differs, it loads that clip into the channel's slot, then
 * fires it with PlayOneShot. The sources, clips and recorded names all sit in arrays indexed by
 * the channel value, and delayed plays run through coroutines that call the same path.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Sound_Effect_Manager_fix : MonoBehaviour
{
    /// <summary>
    /// MAX is the channel count, six. It sizes the per-channel arrays and sets how many
    /// AudioSources the getter adds.
    /// </summary>
    public enum SOUNDEFFECTCHANNEL
    {
        MAINCHANNEL = 0,
        SUPPORTCHANNEL,
        SUPPORTCHANNEL2,
        SUPPORTCHANNEL3,
        SUPPORTCHANNEL4,
        SUPPORTCHANNEL5,
        MAX,
    };

    /// <summary>
    /// Each value indexes m_aEffectName, so the member order here must match that list; MAX sets
    /// its size.
    /// </summary>
    public enum SOUNDEFFECTINDEX
    {
        BATTLE_GROUNDBEHIT = 0,
        BATTLE_RANGEBEHIT,
        BATTLE_AIRBEHIT,
        BATTLE_CRITICALBEHIT,
        BATTLE_MISS,
        BATTLE_DIE,
        BATTLE_WIN,
        BATTLE_LOSE,
        BATTLE_MAGIC_READY,
        BATTLE_MAGIC_BUFF,
        BATTLE_MAGIC_DEBUFF,
        BATTLE_MAGIC_LIGHTNING,
        BATTLE_MAGIC_RAINROCKFIRST,
        BATTLE_MAGIC_RAINROCKSECOND,
        BATTLE_MAGIC_HEALING,
        BATTLE_MAGIC_CURSE,
        BATTLE_NEXT,
        BATTLE_START,
        BATTLE_FINALBATTLE,
        BATTLE_DROPBOX,
        BATTLE_MAGIN_HEALING_02,
        BATTLE_MAGIN_BUFF_O2,
        BATTLE_SUN_CUT_01,
        BATTLE_SUN_CUT_02,
        BATTLE_MENTAL,
        BATTLE_START_GROUP,
        BATTLE_MULTI_SHOP,
        BATTLE_LIGHTNINGCHAIN,
        BATTLE_READY_EFFECT,
        GACHA_MAGINCIRCLE,
        GHACHA_END,
        GHACHA_START,
        GHACHA_CONTINUE,
        GHACHA_SUPERRARE,
        MENU_LISTOPEN,
        MENU_LISTCLICK,
        MENU_BUTTONOK,
        MENU_BUTTONCANCEL,
        MENU_OBJECT,
        MENU_CATEGORYCLICK,
        MENU_WARNING,
        MENU_COIN,
        MENU_GEM,
        MENU_NODECLICK,
        PLAY_COIN,
        PLAY_EXP,
        PLAY_PLANTING,
        PLAY_BUILD,
        PLAY_TAPOBJECT,
        PLAY_QUESTNEW,
        PLAY_BARRACKS,
        PLAY_SAWMIL,
        PLAY_BAKERY,
        PLAY_MAGETOWER,
        PLAY_FRESHFISHDEALER,
        PLAY_SWEETFRUITSHOP,
        PLAY_ALLNIGHTPUB,
        PLAY_SPRINGANTIQUESHOP,
        PLAY_DRGONBUTCHER,
        PLAY_HORRORLAND,
        PLAY_MAGICLABORATORY,
        PLAY_PUTDOWNOBJECT,
        PLAY_HARVEST,
        PLAY_BUILDCOMPLETE,
        PLAY_ROULETTE,
        PLAY_ENCHANTSUCCESS,
        PLAY_ENCHANTFAIL,
        PLAY_HEROENCHANCE01,
		PLAY_HEROENCHANCE02,
        PLAY_GETHEROXP,
        PLAY_GETHEROXPLOOP,
		PLAY_CARDLEVELUP,
		PLAY_WAVE_MOVE,
		PLAY_WAVE_START,
		PLAY_WAVE_END,
		PLAY_HARVESTARMYANDMANA,
		PLAY_ENCHANT_LIGHT,
		PLAY_ENCHANT_LEVELUP,
		PLAY_GOLDEN_EGG,
		POPUP_NORAMLOPEN,
        POPUP_LEVELUPOPEN,
        POPUP_QUESTOPEN,
        POPUP_QUESTCOMPLETE,
        POPUP_OPENMAGICBOXFIRST,
        POPUP_QUESTCOMPLETEMARK,
        POPUP_OPENMAGICBOXSECOND,
        POPUP_FRIENDRANKFIRST,
        POPUP_FRIENDRANKSECOND,
        SENARIO_METEO,
        SENARIO_FIRE,
		BATTLE_REVIVAL,
        MAX,
	};
 
    /// <summary>
    /// The instance getter caches this reference and OnApplicationQuit clears it.
    /// </summary>
    private static Sound_Effect_Manager_fix s_Instance = null;

    /// <summary>
    /// Returns the cached instance, otherwise searches the scene, otherwise builds a new
    /// GameObject. An instance found in the scene keeps whatever AudioSources it already has, while
    /// a built one gets exactly six.
    /// </summary>
    public static Sound_Effect_Manager_fix instance
    {
        get
        {
            if (s_Instance == null)
            {
                s_Instance = FindObjectOfType(typeof(Sound_Effect_Manager_fix)) as Sound_Effect_Manager_fix;
                if (s_Instance == null)
                {
                    // The AudioSources are added before this component because adding a
                    // MonoBehaviour runs its Awake at once, and Awake reads the sources with
                    // GetComponents.
                    GameObject _object = new GameObject("Sound_Effect_Manager");
                    for (int i = 0; i < (int)SOUNDEFFECTCHANNEL.MAX; ++i)
                        _object.AddComponent(typeof(AudioSource));
                    s_Instance = _object.AddComponent(typeof(Sound_Effect_Manager_fix)) as Sound_Effect_Manager_fix;
                }
            }
            return s_Instance;
        }
    }
	/// <summary>
	/// Dropping the reference on quit makes the getter search again instead of returning this
	/// object.
	/// </summary>
	void OnApplicationQuit()
	{
		s_Instance = null;
	}
	/// <summary>
	/// Keeps the object alive across scene loads, then collects the sources and applies the saved
	/// volume. ApplyVolumeOption must follow the GetComponents call because it loops over that
	/// array.
	/// </summary>
	void Awake()
	{
		GameObject.DontDestroyOnLoad(this);
        // Every channel index used later reads this array, so the object needs at least six
        // AudioSources, one per SOUNDEFFECTCHANNEL value below MAX.
        m_AudioEffect = gameObject.GetComponents<AudioSource>();

		ApplyVolumeOption();
	}
    /// <summary>
    /// Drops each channel's clip reference without unloading the asset, and leaves the recorded
    /// names unchanged.
    /// </summary>
    public void InitAudioClip()
    {
        for (int i = 0; i < (int)SOUNDEFFECTCHANNEL.MAX; ++i)
        {
            m_AudioEffectClip[i] = null;
        }
    }
	/// <summary>
	/// Check_Effect defaults to 1 when unset, so effects start on. When on, every source takes
	/// SoundFXVolume, or 1.0 if that key is missing; when off, every source is muted to 0. For
	/// example, Check_Effect 1 with SoundFXVolume 0.4 gives each source a volume of 0.4.
	/// </summary>
	public void ApplyVolumeOption()
	{
		if(PlayerPrefs.GetInt("Check_Effect", 1) == 1)
		{
			float option_volume = 1.0f;
			
			if(PlayerPrefs.HasKey("SoundFXVolume") == true)
			{
				option_volume = PlayerPrefs.GetFloat("SoundFXVolume");
			}
			
			
			foreach(AudioSource tmp in m_AudioEffect)
			{
				tmp.volume = option_volume;
			}
		}
		else
		{
			foreach(AudioSource tmp in m_AudioEffect)
			{
				tmp.volume = 0;
			}
		}
	}

    /// <summary>
    /// Returns true only when a name was recorded for the channel and it equals filename by ordinal
    /// comparison. A null slot gives false, which makes SetEffectandPlay reload the clip.
    /// </summary>
    public bool EffectPlayCheck(string filename, SOUNDEFFECTCHANNEL channel = SOUNDEFFECTCHANNEL.MAINCHANNEL)
    {
		if (m_aPlayEffectSound[(int)channel] == null)
		{
			return false;
		}

		if (m_aPlayEffectSound[(int)channel].Equals(filename))
		{
			return true;
		}

		return false;
	}

    /// <summary>
    /// Prefixes the name with Sound/Effect/, so Menu_13_ButtonOk loads
    /// Sound/Effect/Menu_13_ButtonOk. Resources.Load returns null when no asset matches, and the as
    /// cast also yields null for an asset that is not a clip.
    /// </summary>
    public void EffectSoundLoad(string filename, SOUNDEFFECTCHANNEL channel = SOUNDEFFECTCHANNEL.MAINCHANNEL)
    {
        m_AudioEffectClip[(int)channel] = Resources.Load(m_sBgmFilePath + filename) as AudioClip;
    }

    /// <summary>
    /// Releases the channel's clip and clears its slot, so the next EffectSoundLoad fills an empty
    /// slot.
    /// </summary>
    public void EffectSoundUnLoad(SOUNDEFFECTCHANNEL channel = SOUNDEFFECTCHANNEL.MAINCHANNEL)
    {
        Resources.UnloadAsset(m_AudioEffectClip[(int)channel]);
        m_AudioEffectClip[(int)channel] = null;
    }
    /// <summary>
    /// Records the name that EffectPlayCheck compares against for that channel.
    /// </summary>
    private void setEffectSound(string filename, SOUNDEFFECTCHANNEL channel = SOUNDEFFECTCHANNEL.MAINCHANNEL)
    {
        m_aPlayEffectSound[(int)channel] = filename;
    }
	
	/// <summary>
	/// Sets every source to Volume only while Check_Effect is 1. It writes nothing to PlayerPrefs,
	/// so a later ApplyVolumeOption brings back the saved SoundFXVolume.
	/// </summary>
	public void Set_Sound_Volume(float Volume)
	{
		if(PlayerPrefs.GetInt("Check_Effect", 1) == 1)
			foreach(AudioSource tmp in m_AudioEffect)
		{
			tmp.volume = Volume;
		}
	}
    /// <summary>
    /// Maps the index to its name in m_aEffectName; an index at MAX is dropped without playing.
    /// </summary>
    public void SetEffectandPlay(SOUNDEFFECTINDEX index, SOUNDEFFECTCHANNEL channel = SOUNDEFFECTCHANNEL.MAINCHANNEL)
    {
        if (index < SOUNDEFFECTINDEX.MAX)
            SetEffectandPlay(m_aEffectName[(int)index], channel);
    }

    /// <summary>
    /// Chooses the channel from a rotating counter that is incremented first and reset to 0 at 5.
    /// Starting from 0, successive calls use channels 1, 2, 3, 4, 0, 1 and so on, so overlapping
    /// sounds land on different sources and SUPPORTCHANNEL5 is never reached this way. The index
    /// must be below MAX because the name array is read directly.
    /// </summary>
    public void ContiueEffectPlay(SOUNDEFFECTINDEX index, SOUNDEFFECTCHANNEL channel = SOUNDEFFECTCHANNEL.MAINCHANNEL)
    {
        ++ConitinuSoundIndex;

        if (ConitinuSoundIndex >= 5)
            ConitinuSoundIndex = 0;

        SetEffectandPlay(m_aEffectName[(int)index], (SOUNDEFFECTCHANNEL)ConitinuSoundIndex);
    }

    /// <summary>
    /// When EffectPlayCheck returns false, the source is stopped and the channel's clip is unloaded
    /// and reloaded before playing. When it returns true, the clip already in the slot plays again.
    /// </summary>
    public void SetEffectandPlay(string EffectName, SOUNDEFFECTCHANNEL channel = SOUNDEFFECTCHANNEL.MAINCHANNEL)
    {
        {
            if (EffectPlayCheck(EffectName, channel) == false)
            {
                m_AudioEffect[(int)channel].Stop();
                EffectSoundUnLoad(channel);
                EffectSoundLoad(EffectName, channel);
            }
        }
        // PlayOneShot lets repeated calls on one channel overlap instead of restarting, and it
        // leaves the source's own clip property unchanged.
        m_AudioEffect[(int)channel].PlayOneShot(m_AudioEffectClip[(int)channel]);
    }

    /// <summary>
    /// Schedules a play after fTime seconds on this object's coroutine runner; each overload defers
    /// to the matching SetEffectandPlay.
    /// </summary>
    public void SoundDelay(float fTime, string EffectName, SOUNDEFFECTCHANNEL channel = SOUNDEFFECTCHANNEL.MAINCHANNEL)
    {
        StartCoroutine(SoundStartSchedule(fTime, EffectName, channel));
    }

    public void SoundDelay(float fTime, SOUNDEFFECTINDEX index, SOUNDEFFECTCHANNEL channel = SOUNDEFFECTCHANNEL.MAINCHANNEL)
    {
        StartCoroutine(SoundStartSchedule(fTime, index, channel));
    }

    IEnumerator SoundStartSchedule(float fTime, string EffectName, SOUNDEFFECTCHANNEL channel = SOUNDEFFECTCHANNEL.MAINCHANNEL)
    {
        // WaitForSeconds counts scaled time, so a Time.timeScale of 0 holds the sound back until
        // time resumes.
        yield return new WaitForSeconds(fTime);
        SetEffectandPlay(EffectName, channel);
    }

    IEnumerator SoundStartSchedule(float fTime, SOUNDEFFECTINDEX index, SOUNDEFFECTCHANNEL channel = SOUNDEFFECTCHANNEL.MAINCHANNEL)
    {
        yield return new WaitForSeconds(fTime);
        SetEffectandPlay(index, channel);
    }

    /// <summary>
    /// Stops the channel's source; the loaded clip and the recorded name stay in place.
    /// </summary>
    public void StopSoundEffect(SOUNDEFFECTCHANNEL channel = SOUNDEFFECTCHANNEL.MAINCHANNEL)
    {
        m_AudioEffect[(int)channel].Stop();
    }
    const float m_fSound_Default_Volume = 1f;
    /// <summary>
    /// Unity serializes public fields, so inspector values on a placed instance override these
    /// initializers.
    /// </summary>
    public float m_fQuestCompleteMarkDelay = 0.48f;
    public float m_fGaChaCircleDelay = 0.3f;

    public float m_fGaChaTenSoundeDelay = 0.2f;
    public float m_fGaChaTenSoundDiff = 0.2f;

    public float m_fSkillRoultteStart = 0.2f;
    public float m_fHeroLevelUPdelay = 0.2f;

    public float m_fUnitUpgradeDely = 0.2f;
    public float m_fUnitUpgradeDiff = 1.5f;
    public float m_fUnitUpgradeFinalDelay = 1.8f;

    public float m_fGachaEndDelay = 3.9f;

	public float m_fEnchantInit = 4.2f;
	public float m_fEnchantDelay = 0.5f;
	public float m_fEnchantLast = 6.3f;

	public int m_iEnchantEffectCount = 4;
    /// <summary>
    /// Every clip name is resolved under this Resources folder.
    /// </summary>
    const string m_sBgmFilePath = "Sound/Effect/";
    /// <summary>
    /// Awake fills this from the object's AudioSources; it is indexed by SOUNDEFFECTCHANNEL value.
    /// </summary>
    AudioSource[] m_AudioEffect;
    /// <summary>
    /// Holds one loaded clip per channel; SetEffectandPlay replaces it whenever EffectPlayCheck
    /// returns false.
    /// </summary>
    AudioClip[] m_AudioEffectClip = new AudioClip[(int)SOUNDEFFECTCHANNEL.MAX];
    int m_iEffectSoundChannel;
    /// <summary>
    /// Holds the name recorded per channel for EffectPlayCheck; entries start null.
    /// </summary>
    string[] m_aPlayEffectSound = new string[(int)SOUNDEFFECTCHANNEL.MAX];
    /// <summary>
    /// Entry n is the file name for SOUNDEFFECTINDEX value n, so adding a sound means inserting its
    /// enum member and its name at the same position. The explicit size MAX makes the compiler
    /// reject a list whose count differs.
    /// </summary>
    string[] m_aEffectName = new string[(int)SOUNDEFFECTINDEX.MAX]
    {
    "Battle_300_GroundBeHit",
    "Battle_301_RangeBeHit",
    "Battle_302_AirBeHit",
    "Battle_303_CriticalBeHit",
    "Battle_304_Miss",
    "Battle_305_Die",
    "Battle_306_Win",
    "Battle_307_Lose",
    "Battle_401_Magic_Ready",
    "Battle_402_Magic_Buff",
    "Battle_403_Magic_Debuff",
    "Battle_404_Magic_LightningBolt",
    "Battle_405_Magic_RainRockFirst",
    "Battle_406_Magic_RainRockSecond",
    "Battle_407_Magic_Healing",
    "Battle_408_Magic_Curse",
    "Battle_409_next",
    "Battle_409_Start",
    "Battle_410_FinalBattle",
    "Battle_411_DropBox",
	"Battle_412_Magic_Healing_02",
	"Battle_413_Magic_Buff_02",
    "Battle_414_Sun_cut_01", //해
    "Battle_415_Sun_cut_02",
    "Battle_416_Mental", //정신력
    "Battle_417_star_group",
    "Battle_418_multi_shot", //다중샷
    "Battle_419_LightningChain",
    "Battle_420_Ready_Effect",
    "Gacha_501_MagicCircle",
    "Gacha_502_End",
    "Gacha_502_Start",
    "Gacha_503_Continue",
    "Gacha_504_SuperRare",
    "Menu_11_ListOpen",
    "Menu_12_ListClick",
    "Menu_13_ButtonOk",
    "Menu_14_ButtonCancel",
    "Menu_15_Object",
    "Menu_16_CategoryClick",
    "Menu_17_Warning",
    "Menu_18_Coin",
    "Menu_19_Gem",
    "Menu_20_NodeClick",
    "Play_200_Coin",
    "Play_201_Exp",
    "Play_202_Planting",
    "Play_204_Build",
    "Play_205_TapObject",
    "Play_206_QuestNew",
    "Play_207_Barracks",
    "Play_208_Sawmill",
    "Play_209_Bakery",
    "Play_210_MageTower",
    "Play_211_FreshFishDealer",
    "Play_212_SweetFruitShop",
    "Play_213_AllnightPub",
    "Play_214_SpringAntiqueShop",
    "Play_215_DragonButcher",
    "Play_216_HorrorLand",
    "Play_217_MagicLaboratory",
    "Play_218_PutDownObject",
    "Play_219_Harvest",
	"Play_220_BuildComplete",
    "Play_221_Roulette",
    "Play_222_EnchantSuccess",
    "Play_223_EnchantFail",
    "Play_224_HeroEnhance_01",
	"Play_224_HeroEnhance_02",
    "Play_225_GetHeroXP",
    "Play_226_GetHeroXP_loop",
    "Play_227_CardLevelUP",
    "Play_228_Battle_Walk",
    "Play_229_Battle_Card_01",
    "Play_230_Battle_Card_02",
    "Play_231_HervestArmy",
    "Play_232_Enchant_right",
    "Play_233_Enchant_com",
    "Play_241_GoldenEgg", //황금알
    "Popup_50_NormalOpen",
    "Popup_51_LevelupOpen",
    "Popup_52_QuestOpen",
    "Popup_53_QuestComplete",
    "Popup_54_OpenMagicboxFirst",
    "Popup_54_QuestCompleteMark",
    "Popup_55_OpenMagicboxSecond",
    "Popup_56_FriendRankFirst",
    "Popup_57_FriendRankSecond",
    "Scenario_100_Meteo", 
    "Scenario_101_Fire",
    "Play_234_Battle_Revive", //소생
    }; 
    
    /// <summary>
    /// Starts at 0 and always holds a value from 0 to 4 after ContiueEffectPlay runs.
    /// </summary>
    int ConitinuSoundIndex; //순차순회
}
